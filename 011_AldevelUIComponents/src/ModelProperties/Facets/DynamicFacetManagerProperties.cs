using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SitecoreProperties;

namespace Aldevel.UI.Components.ModelProperties.Facets
{
  /// <summary>
  /// Options shared by the dynamic facet manager; null values fall back to the browser-side
  /// defaults.
  /// </summary>
  public class DynamicFacetManagerProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("FacetEnableReorder")]
    [SearchUiProperty]
    public bool? EnableReorder { get; set; }

    [SitecoreProperty("FacetMaximumNumberOfExpandedFacets")]
    [SearchUiProperty]
    public int? MaximumNumberOfExpandedFacets { get; set; }
  }
}
