using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
  /// <summary>
  /// Represents a part of list of Sources.
  /// </summary>
  public class CloudSourcePage : AbstractCloudObject
  {
    /// <summary>
    /// Items property name. This is the sourceModels property of the Json Object.
    /// </summary>
    public const string ITEMS_PROPERTY_NAME = "sourceModels";

    /// <summary>
    /// Total entries property name. This is the totalEntries property of the Json Object.
    /// </summary>
    public const string TOTAL_ENTRIES_PROPERTY_NAME = "totalEntries";

    /// <summary>
    /// Total pages property name. This is the totalPages property of the Json Object.
    /// </summary>
    public const string TOTAL_PAGES_PROPERTY_NAME = "totalPages";

    /// <summary>
    /// Gets the sources config for requested page.
    /// </summary>
    public IEnumerable<CloudSourceConfig> Items
    {
      // The cast makes GetProperty's type argument IEnumerable<CloudSourceConfig> instead of List,
      // matching the property type. An absent key gives an empty sequence.
      get { return GetProperty(ITEMS_PROPERTY_NAME, new List<CloudSourceConfig>() as IEnumerable<CloudSourceConfig>); }
      set { SetProperty(ITEMS_PROPERTY_NAME, value); }
    }

    /// <summary>
    /// Gets the total available entries in all pages.
    /// </summary>
    public int TotalEntries
    {
      // 0 when the key is absent, so an empty result and a missing count read the same.
      get { return GetProperty(TOTAL_ENTRIES_PROPERTY_NAME, 0); }
      set { SetProperty(TOTAL_ENTRIES_PROPERTY_NAME, value); }
    }

    /// <summary>
    /// Gets the total page count.
    /// </summary>
    public int TotalPages
    {
      // Like TotalEntries, reads 0 when absent; a page loop bounded by this value runs no
      // iterations then.
      get { return GetProperty(TOTAL_PAGES_PROPERTY_NAME, 0); }
      set { SetProperty(TOTAL_PAGES_PROPERTY_NAME, value); }
    }

    /// <summary>
    /// Constructor 0 parameters
    /// </summary>
    public CloudSourcePage()
    {
    }

    /// <summary>
    /// Constructor 1 parameters
    /// </summary>
    public CloudSourcePage(Dictionary<string, object> p_Dictionary)
      : base(p_Dictionary)
    {
    }
  }
}
