/*
 * Maps analytics settings between Sitecore and the search UI. Endpoint and SearchHub are read from
 * Sitecore properties, and each of them, like the two read-only flags, names a prebind for the
 * search UI.
 */
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SitecoreProperties;
using System.Collections.Generic;
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
using Aldevel.UI.Components.SitecoreProperties.PropertyModifier;

namespace Aldevel.UI.Components.ModelProperties.Analytics
{
  public class AnalyticsProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("AldevelAnalyticsEndpoint")]
    [SearchUiProperty(Prebind = "aldevelForSitecoreAnalyticsEndpoint", AddPrebindWhenEmpty = true)]
    public string Endpoint { get; set; }

    [SearchUiProperty(Prebind = "isAnonymous", AddPrebindWhenEmpty = true)]
    public bool? Anonymous
    {
      // Always null; the property has no Sitecore source and only carries the isAnonymous prebind
      // declared on its attribute.
      get { return null; }
    }

    [SitecoreProperty("SearchHub")]
    [SearchUiProperty(Prebind = "currentPageName", AddPrebindWhenEmpty = true)]
    public string SearchHub { get; set; }

    [SearchUiProperty(Prebind = "analyticsEnabled", AddPrebindWhenEmpty = true)]
    public bool? SendToCloud
    {
      // Also always null, carrying only the analyticsEnabled prebind.
      get { return null; }
    }

    /// <summary>
    /// Unlike the same field in AldevelForSitecoreAnalyticsProperties, this one has no
    /// SearchUiProperty.
    /// </summary>
    [SitecoreProperty("AldevelUsageAnalyticsCustomMetadata", PropertyConverter = typeof(NameValuePropertyConverter))]
    public IDictionary<string, string> AldevelUsageAnalyticsCustomMetadata { get; set; }
  }
}
