using System.Web.Mvc;
using System.Web.Mvc.Html;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Components.Extensions
{
  /// <summary>
  /// Puts the MVC HtmlHelper behind IHtmlHelper so AldevelMvcHelper can be built with a substitute
  /// in tests.
  /// </summary>
  public class HtmlHelperWrapper : IHtmlHelper
  {
    private readonly HtmlHelper m_HtmlHelper;

    public HtmlHelperWrapper(HtmlHelper p_HtmlHelper)
    {
      Precondition.NotNull(p_HtmlHelper, () => p_HtmlHelper);

      m_HtmlHelper = p_HtmlHelper;
    }

    public IViewDataContainer ViewDataContainer
    {
      get
      {
        return m_HtmlHelper.ViewDataContainer;
      }
    }

    /// <summary>
    /// Uses PartialExtensions
    /// </summary>
    /// <param name="p_PartialViewName">Name of the partial view.</param>
    /// <param name="p_Model">The model.</param>
    public MvcHtmlString Partial(string p_PartialViewName, object p_Model)
    {
      // Calls the extension method as a static method because the wrapped helper is held as a
      // field.
      return PartialExtensions.Partial(m_HtmlHelper, p_PartialViewName, p_Model);
    }
  }
}
