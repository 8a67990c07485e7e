using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Http;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.Models;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.Strings;
using Aldevel.UI.Components.Renderers;
using Aldevel.UI.Core.ServiceLocator;

namespace Aldevel.UI.Components.Extensions
{
  /// <summary>
  /// <see cref="AldevelMvcHelper" /> provides a set of helpers methods and properties for using within Sitecore MVC.
  /// </summary>
  public class AldevelMvcHelper
  {
    private readonly IHtmlHelper m_HtmlHelper;
    private readonly ILocalizedStringFetcher m_Labels;
    private readonly ISitecoreContext m_SitecoreContext;
    private readonly ISitecoreFeaturesResolver m_SitecoreFeaturesResolver;
    private readonly ISitecoreRegistry m_SitecoreRegistry;
    private readonly IHttpContext m_HttpContext;

    /// <summary>
    /// Resolves the current HTTP context through the static service registry, so this constructor
    /// only works once that registry is set up; tests can use the internal overload and pass a
    /// context directly.
    /// </summary>
    public AldevelMvcHelper(IHtmlHelper p_HtmlHelper, ISitecoreContext p_SitecoreContext, ILocalizedStringFetcher p_LocalizedStringFetcher, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, ISitecoreRegistry p_SitecoreRegistry)
      : this(p_HtmlHelper, p_SitecoreContext, p_LocalizedStringFetcher, p_SitecoreFeaturesResolver, p_SitecoreRegistry, StaticServiceRegistrer.GetService<IHttpContextProvider>().GetCurrent())
    {}

    internal AldevelMvcHelper(IHtmlHelper p_HtmlHelper, ISitecoreContext p_SitecoreContext, ILocalizedStringFetcher p_LocalizedStringFetcher, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, ISitecoreRegistry p_SitecoreRegistry, IHttpContext p_HttpContext)
    {
      // To make sure the next lines don't fail for a NullReferenceException and are more informative about exception throwing.
      Precondition.NotNull(p_HtmlHelper, () => p_HtmlHelper);
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
      Precondition.NotNull(p_SitecoreFeaturesResolver, () => p_SitecoreFeaturesResolver);
      Precondition.NotNull(p_SitecoreRegistry, () => p_SitecoreRegistry);
      Precondition.NotNull(p_HttpContext, () => p_HttpContext);

      m_HtmlHelper = p_HtmlHelper;
      m_SitecoreContext = p_SitecoreContext;
      m_Labels = p_LocalizedStringFetcher;
      m_SitecoreFeaturesResolver = p_SitecoreFeaturesResolver;
      m_SitecoreRegistry = p_SitecoreRegistry;
      m_HttpContext = p_HttpContext;
    }

    /// <summary>
    /// Gets the current view name.
    /// </summary>
    /// <returns>The name of the current view.</returns>
    public string GetViewName()
    {
      // Starts empty so the method returns an empty string instead of null when the view data
      // container is not a WebViewPage.
      var t_ViewName = "";
      var t_ViewPage = m_HtmlHelper.ViewDataContainer as WebViewPage;

      if (t_ViewPage != null)
      {
        // The virtual path is mapped to a physical file first, and then only the file name without
        // its extension is kept, so "~/Views/Foo/Bar.cshtml" gives "Bar".
        var t_Url = t_ViewPage.VirtualPath;

        t_ViewName = Path.GetFileNameWithoutExtension(m_HttpContext.Server.MapPath(t_Url));
      }

      return t_ViewName;
    }

    /// <summary>
    /// Indicates if the page is rendering inside the Sitecore Page Editor.
    /// </summary>
    /// <returns>A flag indicating if we are editing in the page editor.</returns>
    public bool IsEditingInPageEditor()
    {
      return m_SitecoreContext.IsEditingInPageEditor();
    }

    /// <summary>
    /// Indicates if the page is rendering inside the Sitecore Page Editor in preview mode.
    /// </summary>
    /// <returns>A flag indicating if the client is previewing in the page editor.</returns>
    public bool IsPreviewingInPageEditor()
    {
      return m_SitecoreContext.IsPreviewingInPageEditor();
    }

    /// <summary>
    /// Indicates if there is a possibility that the page is rendering inside the Sitecore Experience Editor.
    /// </summary>
    /// <returns>A flag indicating if there is a possibility that the page is rendering inside the Sitecore Experience Editor.</returns>
    public bool IsInExperienceEditor()
    {
      // Being in edit or preview mode is not enough on its own; the Sitecore features resolver
      // must also report that the Experience Editor is supported.
      return (IsEditingInPageEditor() || IsPreviewingInPageEditor()) && m_SitecoreFeaturesResolver.SupportExperienceEditor();
    }

    /// <summary>
    /// Indicates if there is a possibility that the page is rendering inside the Sitecore Experience Editor in a Sitecore version where the Experience Editor has a conflict with the prototype.js library.
    /// </summary>
    /// <returns>A flag indicating if there is a possibility that the page is rendering inside the Sitecore Experience Editor in Sitecore versions that are in potential conflict with the prototype.js library.</returns>
    public bool IsInSitecore80ExperienceEditor()
    {
      // Same mode check as IsInExperienceEditor, but gated by a separate feature flag for versions
      // whose Experience Editor clashes with prototype.js. It reads the Sitecore context directly
      // instead of going through the public wrappers.
      return (m_SitecoreContext.IsEditingInPageEditor() || m_SitecoreContext.IsPreviewingInPageEditor()) && m_SitecoreFeaturesResolver.SupportExperienceEditorWithPrototypeJsConflict();
    }

    /// <summary>
    /// Returns true if Aldevel Debug mode is activated in the Sitecore page editor,
    /// </summary>
    /// <returns>Flag indicating if debug mode is on or off.</returns>
    public bool IsAldevelDebugModeActivated()
    {
      // Per-user registry key; false is returned when the user has never set it.
      return m_SitecoreRegistry.GetBool("/Current_User/Page Editor/Show/Aldevel/Debug Mode", false);
    }

    /// <summary>
    /// Build an <see cref="HtmlString"/> containing the rendering of all the error contained in the <see cref="IErrorReport"/> provided. Only Errors will be included in the summary.
    /// </summary>
    /// <param name="p_Report">Report of all the errors and warnings.</param>
    public HtmlString RenderErrorSummary(IErrorReport p_Report)
    {
      Precondition.NotNull(p_Report, () => p_Report);

      // Passes true for both flags, so warnings are rendered together with errors.
      return RenderErrorSummary(p_Report, true, true);
    }

    /// <summary>
    /// Build an <see cref="HtmlString"/> containing the rendering of all the error contained in the <see cref="IErrorReport"/> provided.
    /// </summary>
    /// <param name="p_Report">Report of all the errors and warnings.</param>
    /// <param name="p_ShowErrors">Flag indicating if we should render errors or not.</param>
    /// <param name="p_ShowWarnings">Flag indicating if we should render warning or not.</param>
    public HtmlString RenderErrorSummary(IErrorReport p_Report, bool p_ShowErrors, bool p_ShowWarnings)
    {
      Precondition.NotNull(p_Report, () => p_Report);

      // A new renderer is created for each call, so nothing is shared between summaries.
      var t_Renderer = new ErrorSummaryRenderer(m_SitecoreContext, m_Labels, p_Report, p_ShowErrors, p_ShowWarnings);

      return t_Renderer.Render();
    }

    /// <summary>
    /// Execute the validation process by using the right partial view. Will want to bind the right parameters in this view used by the <see cref="IBaseComponentView" />.
    /// </summary>
    public MvcHtmlString ValidationPartial(string p_ViewName, IBaseComponentModel p_Model)
    {
      // Only emptiness is checked; the name is put into the path as it is and must match a file
      // under Validations.
      Precondition.NotEmpty(p_ViewName, () => p_ViewName);

      return m_HtmlHelper.Partial(GetValidatorPath(p_ViewName), p_Model);
    }

    /// <summary>
    /// Used to initialize the Aldevel .js part of the component with the right parameters.
    /// </summary>
    public MvcHtmlString InitializationPartial(string p_ViewName, IBaseComponentModel p_Model)
    {
      // The name must match a .cshtml file under the Initialization folder.
      Precondition.NotEmpty(p_ViewName, () => p_ViewName);

      return m_HtmlHelper.Partial(GetInitializerPath(p_ViewName), p_Model);
    }

    private static string GetInitializerPath(string p_Initializer)
    {
      // "Bar" gives "~/Views/Aldevel Hive/Initialization/Bar.cshtml". The root folder contains a
      // space, and view files must be placed there.
      return string.Format("{0}/Initialization/{1}.cshtml", "~/Views/Aldevel Hive", p_Initializer);
    }

    private static string GetValidatorPath(string p_Validator)
    {
      // "Bar" gives "~/Views/Aldevel Hive/Validations/Bar.cshtml".
      return string.Format("{0}/Validations/{1}.cshtml", "~/Views/Aldevel Hive", p_Validator);
    }
  }
}
