/*
 * For the pager model, the non-generic interface pins T to PagerProperties, and T must be newable
 * and covariant.
 */
using Aldevel.UI.Components.ModelProperties.Components;

namespace Aldevel.UI.Components.Models.Components
{
  public interface IPagerModel : IPagerModel<PagerProperties>
  {
  }

  public interface IPagerModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : PagerProperties, new()
  {
  }
}
