using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders
{
  /// <summary>
  /// One page of security cache entries with the totals for the whole listing.
  /// </summary>
  public class SecurityCacheEntityPage : AbstractCloudObject
  {
    /// <summary>
    /// Items property name
    /// </summary>
    public const string ITEMS_PROPERTY_NAME = "items";

    /// <summary>
    /// TotalEntries property name
    /// </summary>
    public const string TOTAL_ENTRIES_PROPERTY_NAME = "totalEntries";

    /// <summary>
    /// TotalPages property name
    /// </summary>
    public const string TOTAL_PAGES_PROPERTY_NAME = "totalPage";

    /// <summary>
    /// Gets the security cache entities for requested page
    /// </summary>
    public IEnumerable<SecurityCacheEntity> Items
    {
      // An absent "items" key gives an empty sequence; the cast fixes GetProperty's type argument
      // to the property type.
      get { return GetProperty(ITEMS_PROPERTY_NAME, new List<SecurityCacheEntity>() as IEnumerable<SecurityCacheEntity>); }
      set { SetProperty(ITEMS_PROPERTY_NAME, value); }
    }

    /// <summary>
    /// Gets the total available entries in all pages
    /// </summary>
    public int TotalEntries
    {
      get { return GetProperty(TOTAL_ENTRIES_PROPERTY_NAME, 0); }
      set { SetProperty(TOTAL_ENTRIES_PROPERTY_NAME, value); }
    }

    /// <summary>
    /// Gets the total page count
    /// </summary>
    public int TotalPages
    {
      // Reads 0 when the key is absent.
      get { return GetProperty(TOTAL_PAGES_PROPERTY_NAME, 0); }
      set { SetProperty(TOTAL_PAGES_PROPERTY_NAME, value); }
    }

    public SecurityCacheEntityPage()
    {
    }

    public SecurityCacheEntityPage(Dictionary<string, object> p_Dictionary)
      : base(p_Dictionary)
    {
    }
  }
}
