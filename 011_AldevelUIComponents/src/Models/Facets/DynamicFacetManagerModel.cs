using Aldevel.UI.Components.ModelProperties.Facets;

namespace Aldevel.UI.Components.Models.Facets
{
  /// <summary>
  /// Model for the dynamic facet manager, with its default properties.
  /// </summary>
  public class DynamicFacetManagerModel : DynamicFacetManagerModel<DynamicFacetManagerProperties>, IDynamicFacetManagerModel
  {
  }
}
