/*
 * Declares the tab model, with properties typed as TabProperties or a covariant, newable subclass.
 */
using Aldevel.UI.Components.ModelProperties.Tabs;

namespace Aldevel.UI.Components.Models.Tabs
{
  public interface ITabModel : ITabModel<TabProperties>
  {
  }

  public interface ITabModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : TabProperties, new()
  {
  }
}
