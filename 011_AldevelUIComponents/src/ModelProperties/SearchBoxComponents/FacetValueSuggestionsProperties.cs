/*
 * Holds the settings of a facet value suggestions component, each read from the Sitecore field
 * named in its attribute and passed to the search UI.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;
using Aldevel.UI.Components.SitecoreProperties;

namespace Aldevel.UI.Components.ModelProperties.SearchBoxComponents
{
  public class FacetValueSuggestionsProperties : IModelProperties, IReadableModel, IWritableModel
  {
    /// <summary>
    /// Unlike the other settings, the field name is written with FieldNameSerializer and tagged
    /// with the fieldTranslator prebind.
    /// </summary>
    [SitecoreProperty("FacetField")]
    [SearchUiProperty(Prebind = "fieldTranslator", PropertySerializer = typeof(FieldNameSerializer))]
    public string Field { get; set; }

    [SitecoreProperty("DisplayEstimateNumberOfResults")]
    [SearchUiProperty]
    public bool? DisplayEstimateNumberOfResults { get; set; }

    [SitecoreProperty("NumberOfSuggestions")]
    [SearchUiProperty]
    public int? NumberOfSuggestions { get; set; }

    [SitecoreProperty("UseValueFromSearchbox")]
    [SearchUiProperty]
    public bool? UseValueFromSearchbox { get; set; }

    [SitecoreProperty("Expression")]
    [SearchUiProperty]
    public string Expression { get; set; }
  }
}
