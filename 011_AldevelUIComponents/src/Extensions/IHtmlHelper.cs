/*
 * Narrow contract over MVC HTML helper features: access to the view data container and rendering a
 * partial view with a model.
 */
using System.Web.Mvc;

namespace Aldevel.UI.Components.Extensions
{
  public interface IHtmlHelper
  {
    #region Properties

    IViewDataContainer ViewDataContainer { get; }

    #endregion Properties

    #region Methods

    MvcHtmlString Partial(string p_PartialViewName, object p_Model);

    #endregion Methods
  }
}
