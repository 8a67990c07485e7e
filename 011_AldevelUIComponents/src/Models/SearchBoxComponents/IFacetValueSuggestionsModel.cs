/*
 * Declares the facet value suggestions model in two forms: one generic over a newable
 * FacetValueSuggestionsProperties subtype, and one closed over that base type.
 */
using Aldevel.UI.Components.ModelProperties.SearchBoxComponents;

namespace Aldevel.UI.Components.Models.SearchBoxComponents
{
  public interface IFacetValueSuggestionsModel : IFacetValueSuggestionsModel<FacetValueSuggestionsProperties>
  {
  }

  public interface IFacetValueSuggestionsModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : FacetValueSuggestionsProperties, new()
  {
  }
}
