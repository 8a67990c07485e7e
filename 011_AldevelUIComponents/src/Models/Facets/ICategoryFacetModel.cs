/*
 * Defines the category facet model, with properties of type T, where T is a
 * CategoryFacetProperties subtype with a parameterless constructor.
 */
using Aldevel.UI.Components.ModelProperties.Facets;

namespace Aldevel.UI.Components.Models.Facets
{
  public interface ICategoryFacetModel : ICategoryFacetModel<CategoryFacetProperties>
  {
  }

  public interface ICategoryFacetModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : CategoryFacetProperties, new()
  {
  }
}
