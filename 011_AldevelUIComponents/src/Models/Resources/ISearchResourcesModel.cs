/*
 * Declares the search resources model over a covariant properties type constrained to
 * SearchResourcesProperties, and also closed over that type.
 */
using Aldevel.UI.Components.ModelProperties.Resources;

namespace Aldevel.UI.Components.Models.Resources
{
  public interface ISearchResourcesModel : ISearchResourcesModel<SearchResourcesProperties>
  {
  }

  public interface ISearchResourcesModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : SearchResourcesProperties, new()
  {
  }
}
