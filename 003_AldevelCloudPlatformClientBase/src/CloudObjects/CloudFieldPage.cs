/*
 * Holds one page of cloud field configurations as a property bag inherited from
 * AbstractCloudObject: the items, the total entry count and the total page count are each read and
 * written through GetProperty and SetProperty under a fixed key.
 */
using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
  public class CloudFieldPage:AbstractCloudObject
  {
    public const string ITEMS_PROPERTY_NAME = "items";
    public const string TOTAL_ENTRIES_PROPERTY_NAME = "totalEntries";
    public const string TOTAL_PAGES_PROPERTY_NAME = "totalPage";

    public IEnumerable<CloudFieldConfig> Items
    {
      // The empty list is cast to IEnumerable so that the fallback passed to GetProperty matches
      // the property's type.
      get => GetProperty(ITEMS_PROPERTY_NAME, new List<CloudFieldConfig>() as IEnumerable<CloudFieldConfig>);
      set => SetProperty(ITEMS_PROPERTY_NAME, value);
    }

    public int TotalEntries
    {
      get => GetProperty(TOTAL_ENTRIES_PROPERTY_NAME, 0);
      set => SetProperty(TOTAL_ENTRIES_PROPERTY_NAME, value);
    }

    public int TotalPages
    {
      get => GetProperty(TOTAL_PAGES_PROPERTY_NAME, 0);
      set => SetProperty(TOTAL_PAGES_PROPERTY_NAME, value);
    }

    public CloudFieldPage()
    {
    }

    public CloudFieldPage(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    {
    }
  }
}
