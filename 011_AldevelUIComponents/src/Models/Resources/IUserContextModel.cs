/*
 * User context model contract, with the non-generic form fixed to UserContextProperties; the
 * generic form adds a method returning the context as JavaScript text.
 */
using Aldevel.UI.Components.ModelProperties.Resources;

namespace Aldevel.UI.Components.Models.Resources
{
  public interface IUserContextModel : IUserContextModel<UserContextProperties>
  {
  }

  public interface IUserContextModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : UserContextProperties, new()
  {
    #region Methods

    string GetJavaScriptContext();

    #endregion Methods
  }
}
