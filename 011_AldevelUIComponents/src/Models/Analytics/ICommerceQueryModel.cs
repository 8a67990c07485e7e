/*
 * Fixes the commerce query model to CommerceQueryProperties, while the generic form takes any
 * derived properties type that has a default constructor.
 */
using Aldevel.UI.Components.ModelProperties.Analytics;

namespace Aldevel.UI.Components.Models.Analytics
{
  public interface ICommerceQueryModel : ICommerceQueryModel<CommerceQueryProperties>
  {
  }

  public interface ICommerceQueryModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : CommerceQueryProperties, new()
  {
  }
}
