/*
 * Serializes the search box endpoint settings into a dictionary holding the REST URI and a nested
 * dictionary of query string arguments. The nested dictionary carries the bound item's URI and the
 * analytics site name. A null model yields an empty dictionary. The public constants are the keys
 * the client-side code reads.
 */
namespace Aldevel.UI.Mvc.Models
{
  using Aldevel.Framework.CNL;
  using Aldevel.Framework.Utils.Rest;
  using System;
  using System.Collections.Generic;

  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class SearchboxSearchEndpointOptionsWriter : BaseJavaScriptWriter<ISearchboxModel>
  {
    public const string REST_URI = "restUri";
    public const string QUERY_STRING_ARGUMENTS = "queryStringArguments";
    public const string SITECORE_ITEM_URI = "sitecoreItemUri";
    public const string SITE_NAME = "siteName";

    protected override object GetObjectToSerialize(ISearchboxModel p_Instance)
    {
      IDictionary<string,object> osSearchPageOptions = new Dictionary<string, object>();

      if (p_Instance != null)
      {
        osSearchPageOptions.Add(REST_URI, p_Instance.RestUri);
        osSearchPageOptions.Add(QUERY_STRING_ARGUMENTS, this.GetQueryStringArguments(p_Instance));
      }

      return osSearchPageOptions;
    }

    #region Helpers

    private IDictionary<string, object> GetQueryStringArguments(ISearchboxModel p_Instance)
    {
      Dictionary<string, object> queryStringArguments = new Dictionary<string, object>();

      // When the rendering has no bound item, the item URI is an empty string instead of failing.
      queryStringArguments.Add(SITECORE_ITEM_URI, p_Instance.BoundRendering.Item != null ? p_Instance.BoundRendering.Item.Uri.DefaultUri : "");
      queryStringArguments.Add(SITE_NAME, p_Instance.GetAnalyticsCurrentSiteName());

      return queryStringArguments;
    }

    #endregion
  }
}
