/*
 * Gathers what a page view analytics event needs: the endpoint, custom metadata, content type,
 * language, editor state and whether analytics is enabled. Metadata builds up in one dictionary
 * from three places: the custom metadata setter, SetContextualProperties and
 * SetDependentProperties. SetContextualProperties adds the translated permanent ID field name, and
 * SetDependentProperties adds content type, language, item ID and anonymity before serializing the
 * whole dictionary into MetadataAsJson. Because serialization ends SetDependentProperties, entries
 * added after it are missing from MetadataAsJson.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.Helpers;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.Serialization;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
using Aldevel.UI.Components.SitecoreProperties.PropertyModifier;
using Aldevel.Framework.ServiceLocator;

namespace Aldevel.UI.Components.ModelProperties.Analytics
{
  public class PageViewProperties : IModelProperties, IReadableModel, IWritableModel, IContextualModelProperties,
    IDependentModelProperties
  {
    /// <summary>
    /// Later writes overwrite earlier ones, so a custom metadata entry named contentType or
    /// anonymous, set before SetDependentProperties, is replaced there.
    /// </summary>
    private readonly IDictionary<string, object> m_AldevelUsageAnalyticsCustomMetadataAsObjects =
      new Dictionary<string, object>();

    private string m_AldevelAnalyticsEndpointValue;

    private IDictionary<string, string> m_AldevelUsageAnalyticsCustomMetadata;


    public bool AnalyticsEnabled { get; private set; }

    [SitecoreProperty("AldevelAnalyticsEndpoint", PropertyModifier = typeof(ModifyAnalyticsEndpointWhenProxyIsBypassedModifier))]
    public string AldevelAnalyticsEndpoint
    {
      get
      {
        // Null, empty or whitespace falls back to the relative path "/aldevel/rest/ua".
        if (String.IsNullOrWhiteSpace(m_AldevelAnalyticsEndpointValue))
        {
          return "/aldevel/rest/ua";
        }

        return m_AldevelAnalyticsEndpointValue;
      }
      set { m_AldevelAnalyticsEndpointValue = value; }
    }

    [SitecoreProperty("AldevelUsageAnalyticsCustomMetadata", PropertyConverter = typeof(NameValuePropertyConverter))]
    public IDictionary<string, string> AldevelUsageAnalyticsCustomMetadata
    {
      get { return m_AldevelUsageAnalyticsCustomMetadata; }
      set
      {
        m_AldevelUsageAnalyticsCustomMetadata = value;

        // Entries are merged into the object dictionary, so keys missing from a dictionary
        // assigned later still remain from earlier assignments.
        foreach (var key in AldevelUsageAnalyticsCustomMetadata.Keys)
        {
          m_AldevelUsageAnalyticsCustomMetadataAsObjects[key] = AldevelUsageAnalyticsCustomMetadata[key];
        }
      }
    }

    public string CurrentLanguage { get; private set; }

    public bool IsInPageEditor { get; private set; }

    public string MetadataAsJson { get; private set; }

    [SitecoreProperty("UsageAnalyticsPageViewContentType")]
    public string UsageAnalyticsPageViewContentType { get; set; }

    public void SetContextualProperties(IRenderingContext p_RenderingContext)
    {
      Precondition.NotNull(() => p_RenderingContext);

      // Stores the index field name for the permanent ID as translated by the rendering context,
      // not a value; the matching value goes under contentIdValue.
      m_AldevelUsageAnalyticsCustomMetadataAsObjects["contentIdKey"] = p_RenderingContext.FieldTranslator.TranslateToAldevelFormat("permanentid");
    }

    public void SetDependentProperties(IServiceFetcher p_ServiceFetcher)
    {
      Precondition.NotNull(() => p_ServiceFetcher);

      var sitecoreContext = p_ServiceFetcher.GetService<ISitecoreContext>();
      // Either editing or previewing counts as being in the page editor.
      IsInPageEditor = sitecoreContext.IsEditingInPageEditor() || sitecoreContext.IsPreviewingInPageEditor();
      CurrentLanguage = sitecoreContext.GetLanguageName();
      AnalyticsEnabled = p_ServiceFetcher.GetService<IAnalyticsResolver>().AnalyticsEnabled;

      // An empty content type or language leaves any earlier value under that key untouched.
      if (!String.IsNullOrEmpty(UsageAnalyticsPageViewContentType))
      {
        m_AldevelUsageAnalyticsCustomMetadataAsObjects["contentType"] = UsageAnalyticsPageViewContentType;
      }
      if (!String.IsNullOrEmpty(CurrentLanguage))
      {
        m_AldevelUsageAnalyticsCustomMetadataAsObjects["contentLanguage"] = CurrentLanguage;
      }
      // The current item's ID is written in its short form.
      m_AldevelUsageAnalyticsCustomMetadataAsObjects["contentIdValue"] = sitecoreContext.GetItem().ID.ToShortID().ToString();
      // anonymous is true exactly when the current user is not authenticated.
      m_AldevelUsageAnalyticsCustomMetadataAsObjects["anonymous"] = !sitecoreContext.IsCurrentUserAuthenticated();

      MetadataAsJson =
        p_ServiceFetcher.GetService<IJavaScriptWriter<IDictionary<string, object>>>().GetJavaScriptObject(
          m_AldevelUsageAnalyticsCustomMetadataAsObjects);
    }
  }
}
