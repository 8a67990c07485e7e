/*
 * The instance filter model combines the three model interfaces, and its properties type is
 * SitecoreInstanceFilterProperties unless a derived T is supplied.
 */
using Aldevel.UI.Components.ModelProperties.Scopes;

namespace Aldevel.UI.Components.Models.Scopes
{
  public interface ISitecoreInstanceFilterModel : ISitecoreInstanceFilterModel<SitecoreInstanceFilterProperties>
  {
  }

  public interface ISitecoreInstanceFilterModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : SitecoreInstanceFilterProperties, new()
  {
  }
}
