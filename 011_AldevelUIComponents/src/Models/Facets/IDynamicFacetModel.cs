/*
 * For the dynamic facet model, T is covariant and bound to DynamicFacetProperties, and the plain
 * interface fixes T to that type.
 */
using Aldevel.UI.Components.ModelProperties.Facets;

namespace Aldevel.UI.Components.Models.Facets
{
  public interface IDynamicFacetModel : IDynamicFacetModel<DynamicFacetProperties>
  {
  }

  public interface IDynamicFacetModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : DynamicFacetProperties, new()
  {
  }
}
