/*
 * Holds the query suggestion preview settings, each read from the Sitecore field named in its
 * attribute and passed to the search UI.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;

namespace Aldevel.UI.Components.ModelProperties.SearchBoxComponents
{
  public class QuerySuggestPreviewProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("ExecuteQueryDelay")]
    [SearchUiProperty]
    public int? ExecuteQueryDelay { get; set; }

    [SitecoreProperty("NumberOfPreviewResults")]
    [SearchUiProperty]
    public int? NumberOfPreviewResults { get; set; }

    /// <summary>
    /// The value is converted by MainSearchInterfaceIdPropertyConverter and emitted under
    /// result-template-selector with the itemIdSelector prebind. The prebind is kept even when the
    /// value is empty.
    /// </summary>
    [SitecoreProperty("ResultTemplate", PropertyConverter = typeof(MainSearchInterfaceIdPropertyConverter))]
    [SearchUiProperty(PropertyKey = "result-template-selector", Prebind = "itemIdSelector", AddPrebindWhenEmpty = true)]
    public string ResultTemplate { get; set; }
  }
}
