/*
 * Builds a search component's options on the server as a dictionary whose camelCase keys match the
 * client-side option names, and adds a page-editor hook after serialization. GetObjectToSerialize
 * supplies the dictionary, and OnAfterObjectIsSerialized supplies the text appended after it; both
 * override the base writer. Values come from three sources: the model itself, the field helper
 * that maps built-in index field names for the bound item, and the Sitecore context, which reports
 * the page-editor mode.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Aldevel.UI.Helpers;
using Sitecore.ContentSearch;

namespace Aldevel.UI.Mvc.Models
{
  /// <summary>
  /// JSON serializer for model options on the server side.
  /// Generates them in the same form as in the JS <code>GetOptions</code> methods, for compatibility.
  /// </summary>
  /// <obsolete>This class will be removed in version 5 of Aldevel for Sitecore.</obsolete>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class SearchBaseModelOptionsWriter : BaseJavaScriptWriter<ISearchBaseModel>
  {
    #region Fields

    /// <summary>
    /// Used only to map the built-in "_language" and "_latestversion" names to their Aldevel form
    /// for the bound item.
    /// </summary>
    private readonly IFieldHelper m_FieldHelper;
    /// <summary>
    /// Queried on each serialization for the page-editor flags, so the output reflects the request
    /// mode when the writer runs, not when it was built.
    /// </summary>
    private readonly ISitecoreContext m_SitecoreContext;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SearchBaseModelOptionsWriter" /> class.
    /// </summary>
    /// <param name="p_FieldHelper">The field helper.</param>
    /// <param name="p_SitecoreContext">The sitecore context.</param>
    public SearchBaseModelOptionsWriter(
      IFieldHelper p_FieldHelper,
      ISitecoreContext p_SitecoreContext)
    {
      // Both dependencies are required, so a missing one fails at construction rather than later
      // during serialization.
      Precondition.NotNull(p_FieldHelper, () => p_FieldHelper);
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

      m_FieldHelper = p_FieldHelper;
      m_SitecoreContext = p_SitecoreContext;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Gets the object to serialize.
    /// </summary>
    /// <param name="p_Instance">The instance.</param>
    /// <returns>
    /// The object to serialize
    /// </returns>
    protected override object GetObjectToSerialize(ISearchBaseModel p_Instance)
    {
      // A null model yields this empty dictionary rather than null.
      var options = new Dictionary<string, object>();

      if (p_Instance != null)
      {
        var item = p_Instance.BoundRendering.Item;
        // The indexable form of the bound item is what the field helper takes to resolve the
        // built-in field names below.
        var indexable = item.ToIndexable();
        
        // Dictionary.Add throws on a repeated key, so each key added here must stay unique.
        options.Add("analyticsCustomMetadata", p_Instance.AnalyticsCustomMetadata);
        options.Add("analyticsEndpointUri", p_Instance.SitecoreAnalyticsRestUri);
        options.Add("boostExpressions", p_Instance.BoostExpressions);
        // The raw "_language" name goes through the field helper, so the client receives the field
        // name in its Aldevel form instead of the Sitecore one.
        options.Add("clientLanguageFieldName", m_FieldHelper.ToAldevelFieldName(indexable, "_language"));
        options.Add("clientLanguageName", p_Instance.LanguageName);
        options.Add("defaultSortType", p_Instance.DefaultSortType);
        options.Add("defaultSortField", p_Instance.DefaultSortField);
        options.Add("defaultSortCriteriaNoSpace", p_Instance.DefaultSortCriteriaNoSpace);
        options.Add("defaultSortCriteriaLowercase", p_Instance.DefaultSortCriteriaLowercase);
        options.Add("enableClientSideLogging", p_Instance.EnableClientSideLogging);
        options.Add("externalCollections", p_Instance.ExternalContentCollections);
        options.Add("externalSources", p_Instance.ExternalContentSources);
        options.Add("filterResultsOnCurrentCulture", p_Instance.FilterCulture);
        options.Add("filterExpression", p_Instance.FilterExpression);
        options.Add("id", p_Instance.Id);
        options.Add("indexSourceName", p_Instance.IndexSourceName);
        options.Add("isEditingInPageEditor", m_SitecoreContext.IsEditingInPageEditor());
        options.Add("isPreviewingInPageEditor", m_SitecoreContext.IsPreviewingInPageEditor());
        options.Add("isPreviewingInPageEditorWithSimulatedDevice", m_SitecoreContext.IsPreviewingInPageEditorWithSimulatedDevice());
        options.Add("latestVersionFieldName", m_FieldHelper.ToAldevelFieldName(indexable, "_latestversion"));
        options.Add("pageFullPath", p_Instance.GetAnalyticsCurrentPageFullPath());
        options.Add("pageName", p_Instance.GetAnalyticsCurrentPageName());
        options.Add("restEndpointUri", p_Instance.RestUri);
        options.Add("searchboxPlaceholderText", p_Instance.SearchboxPlaceholderText);
        options.Add("sendToSitecoreAnalytics", p_Instance.SitecoreAnalyticsEnabled);
        // When there is no item, the id falls back to the string form of Guid.Empty and the URI
        // falls back to an empty string.
        options.Add("sitecoreItemId", item?.ID.Guid.ToString() ?? System.Guid.Empty.ToString());
        options.Add("sitecoreItemUri", item != null ? item.Uri.DefaultUri : "");
        options.Add("siteName", p_Instance.GetAnalyticsCurrentSiteName());
      }

      return options;
    }

    /// <summary>
    /// Called after [object is serialized].
    /// </summary>
    /// <param name="p_Instance">The instance.</param>
    /// <returns>
    /// A string to append to the serialized object
    /// </returns>
    protected override string OnAfterObjectIsSerialized(ISearchBaseModel p_Instance)
    {
      // Keeps whatever the base writer appends, and adds script only in page-editing mode.
      var value = base.OnAfterObjectIsSerialized(p_Instance);
      if (m_SitecoreContext.IsEditingInPageEditor())
      {
        // The script checks each step of the global lookup, so it does nothing when the refresh
        // helper is not loaded; otherwise it sets componentRefreshCallback on the script's this to
        // triggerUpdate.
        value += @"if (Aldevel && Aldevel.PageEditorDeferRefresh && Aldevel.PageEditorDeferRefresh.triggerUpdate) {
                                        this.componentRefreshCallback = Aldevel.PageEditorDeferRefresh.triggerUpdate;
                                    }";
      }

      return value;
    }

    #endregion
  }
}
