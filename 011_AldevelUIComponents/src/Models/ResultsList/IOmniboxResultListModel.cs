/*
 * The omnibox result list model has typed properties of OmniboxResultListProperties or a subtype,
 * plus raw properties and the base component members.
 */
using Aldevel.UI.Components.ModelProperties.ResultsList;

namespace Aldevel.UI.Components.Models.ResultsList
{
  public interface IOmniboxResultListModel : IOmniboxResultListModel<OmniboxResultListProperties>
  {
  }

  public interface IOmniboxResultListModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : OmniboxResultListProperties, new()
  {
  }
}
