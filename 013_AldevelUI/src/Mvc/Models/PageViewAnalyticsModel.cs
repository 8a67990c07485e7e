/*
 * Produces the JavaScript object of page view analytics metadata for the bound item. Custom
 * name/value pairs from the rendering parameters are merged with the site name, a content id key
 * and value, and optionally the content type and language. The result is then passed to a
 * dictionary JavaScript writer. The writer comes either from the constructor, which rejects null,
 * or from InitializeHelpers, which replaces it with a new DictionaryJavascriptWriter.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils.Rest;
using Aldevel.Framework.Renderings;
using Aldevel.UI.Expressions;
using Aldevel.UI.Helpers;
using Sitecore.ContentSearch;
using Sitecore.Data.Items;
using Sitecore.Links;
using Sitecore.Web;
using System;
using System.Collections.Generic;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class PageViewAnalyticsModel : BaseModel, IPageViewAnalyticsModel
  {
    private const string ANALYTICS_ID_TYPE = "permanentid";

    #region Fields

    private IJavaScriptWriter<IDictionary<string, string>> m_JavascriptMetadataWriter;

    #endregion

    #region Constructors

    public PageViewAnalyticsModel()
    { }

    #endregion

    #region Properties
    public override bool AldevelAnalyticsEnabled
    {
      get
      {
        return this.AnalyticsModel.AreAnalyticsEnabled(true, this.SitecoreContext);
      }
    }

    #endregion

    #region Constructors

    public PageViewAnalyticsModel(BaseModelConfiguration p_Configuration,
                                  IJavaScriptWriter<IDictionary<string, string>> p_JavaScriptMetadataWriter)
      : base(p_Configuration)
    {
      Precondition.NotNull(p_JavaScriptMetadataWriter, () => p_JavaScriptMetadataWriter);
      m_JavascriptMetadataWriter = p_JavaScriptMetadataWriter;
    }

    #endregion

    #region Other methods

    protected override void InitializeHelpers(IRendering p_Rendering)
    {
      base.InitializeHelpers(p_Rendering);
      m_JavascriptMetadataWriter = new DictionaryJavascriptWriter<string, string>();
    }

    public string GetJavaScriptPageViewCustomMetadata()
    {
      IDictionary<string, string> customMetadata = this.ParametersHelper.GetListNamesValuesParam("AldevelUsageAnalyticsCustomMetadata");

      // These keys replace any value the custom metadata already holds for them.
      customMetadata["sitename"] = this.GetAnalyticsCurrentSiteName();
      customMetadata["contentIdKey"] = this.ToAldevelFieldName(ANALYTICS_ID_TYPE, false);
      // The content id value is the short form of the bound item's ID.
      customMetadata["contentIdValue"] = this.BoundRendering.Item.ID.ToShortID().ToString();

      string contentType = this.ParametersHelper.GetStringParam("UsageAnalyticsPageViewContentType");
      // When the content type parameter is empty, no key is written, so any contentType value
      // already in the custom metadata is kept.
      if (!string.IsNullOrEmpty(contentType))
      {
        customMetadata["contentType"] = contentType;
      }

      string language = this.SitecoreContext.GetLanguageName();
      // Same rule for the language: an empty context language leaves any custom contentLanguage
      // value untouched.
      if (!string.IsNullOrEmpty(language))
      {
        customMetadata["contentLanguage"] = language;
      }

      return m_JavascriptMetadataWriter.GetJavaScriptObject(customMetadata);
    }
    #endregion
  }
}
