/*
 * The dynamic facet manager model is declared generically over its properties type and also as a
 * closed form over DynamicFacetManagerProperties.
 */
using Aldevel.UI.Components.ModelProperties.Facets;

namespace Aldevel.UI.Components.Models.Facets
{
  public interface IDynamicFacetManagerModel : IDynamicFacetManagerModel<DynamicFacetManagerProperties>
  {
  }

  public interface IDynamicFacetManagerModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : DynamicFacetManagerProperties, new()
  {
  }
}
