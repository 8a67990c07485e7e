/*
 * Holds the endpoint and region settings of one cloud region as named entries of the base cloud
 * object, each property reading and writing a single key through GetProperty and SetProperty. The
 * constants are those key names, so they must match the keys in any dictionary handed to the
 * second constructor. No value is computed or checked here: every property is a straight read or
 * write of one key.
 */
using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
  public class RegionConfig : AbstractCloudObject
  {
    #region property names

    /// <summary>
    /// The key names are public, so other code can look up the same entries by these names;
    /// changing a string changes which entry the matching property reads and writes.
    /// </summary>
    public const string ANALYTICS_ENDPOINT_PARAMETER_NAME = "analyticsEndpoint";

    public const string API_ENDPOINT_PARAMETER_NAME = "apiEndpoint";

    public const string HOSTED_SEARCH_PAGES_ENDPOINT_PARAMETER_NAME = "hostedSearchPagesEndpoint";

    public const string MAIN_ENDPOINT_PARAMETER_NAME = "mainEndpoint";

    public const string REGION_PARAMETER_NAME = "region";

    public const string REGION_ENDPOINT_PARAMETER_NAME = "regionEndpoint";

    public const string REGION_NAME_PARAMETER_NAME = "regionName";

    public const string REGION_TYPE_PARAMETER_NAME = "regionType";

    #endregion property names

    public string AnalyticsEndpoint
    {
      // All eight string getters in this class pass "" as their default argument, following one
      // pattern.
      get { return GetProperty(ANALYTICS_ENDPOINT_PARAMETER_NAME, ""); }
      set { SetProperty(ANALYTICS_ENDPOINT_PARAMETER_NAME, value); }
    }

    public string ApiEndpoint
    {
      get { return GetProperty(API_ENDPOINT_PARAMETER_NAME, ""); }
      set { SetProperty(API_ENDPOINT_PARAMETER_NAME, value); }
    }

    public string HostedSearchPagesEndpoint
    {
      get { return GetProperty(HOSTED_SEARCH_PAGES_ENDPOINT_PARAMETER_NAME, ""); }
      set { SetProperty(HOSTED_SEARCH_PAGES_ENDPOINT_PARAMETER_NAME, value); }
    }

    public string MainEndpoint
    {
      get { return GetProperty(MAIN_ENDPOINT_PARAMETER_NAME, ""); }
      set { SetProperty(MAIN_ENDPOINT_PARAMETER_NAME, value); }
    }

    /// <summary>
    /// Region and RegionName use separate keys ("region" and "regionName"), so setting one does not
    /// change the other.
    /// </summary>
    public string Region
    {
      get { return GetProperty(REGION_PARAMETER_NAME, ""); }
      set { SetProperty(REGION_PARAMETER_NAME, value); }
    }

    public string RegionEndpoint
    {
      get { return GetProperty(REGION_ENDPOINT_PARAMETER_NAME, ""); }
      set { SetProperty(REGION_ENDPOINT_PARAMETER_NAME, value); }
    }

    public string RegionName
    {
      get { return GetProperty(REGION_NAME_PARAMETER_NAME, ""); }
      set { SetProperty(REGION_NAME_PARAMETER_NAME, value); }
    }

    public string RegionType
    {
      get { return GetProperty(REGION_TYPE_PARAMETER_NAME, ""); }
      set { SetProperty(REGION_TYPE_PARAMETER_NAME, value); }
    }

    /// <summary>
    /// Leaves every key unset; values are then filled in through the setters.
    /// </summary>
    public RegionConfig()
    {
    }

    /// <summary>
    /// Passes the dictionary to the base class, so each property reads the entry whose key matches
    /// its constant.
    /// </summary>
    public RegionConfig(Dictionary<string, object> p_Dictionary)
      : base(p_Dictionary)
    {
    }
  }
}
