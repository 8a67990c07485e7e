/*
 * In the hierarchical dynamic facet model, the generic form exposes properties of T, where T
 * derives from DynamicHierarchicalFacetProperties and is newable.
 */
using Aldevel.UI.Components.ModelProperties.Facets;

namespace Aldevel.UI.Components.Models.Facets
{
  public interface IDynamicHierarchicalFacetModel : IDynamicHierarchicalFacetModel<DynamicHierarchicalFacetProperties>
  {
  }

  public interface IDynamicHierarchicalFacetModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : DynamicHierarchicalFacetProperties, new()
  {
  }
}
