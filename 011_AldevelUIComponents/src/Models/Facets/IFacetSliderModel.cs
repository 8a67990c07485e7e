/*
 * Provides two facet slider model interfaces: a closed one over FacetSliderProperties and an open
 * one for derived types.
 */
using Aldevel.UI.Components.ModelProperties.Facets;

namespace Aldevel.UI.Components.Models.Facets
{
  public interface IFacetSliderModel : IFacetSliderModel<FacetSliderProperties>
  {
  }

  public interface IFacetSliderModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : FacetSliderProperties, new()
  {
  }
}
