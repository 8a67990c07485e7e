/*
 * Renders a div holding the bound component's configuration errors and warnings, and shows it only
 * in the page editor. The Visible getter fetches the component's configuration report and turns
 * visible only when a category enabled by ShowErrors or ShowWarnings has entries. RenderContents
 * fetches the report again and hands it, with both flags, to a renderer that writes the content.
 */
using System;
using System.Web.UI;
using Aldevel.Framework.Utils;
using Aldevel.UI.Renderers;

namespace Aldevel.UI.Controls
{
  [Obsolete(message: "This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ErrorSummaryTooltip : BoundToComponent
  {
    private readonly ISitecoreContext m_SitecoreContext;

    public bool ShowErrors { get; set; }
    public bool ShowWarnings { get; set; }

    public override bool Visible
    {
      get
      {
        var isVisible = false;
        if (m_SitecoreContext.IsEditingInPageEditor() && Component != null)
        {
          ErrorReport report = Component.GetConfigurationReport();
          // && binds tighter than ||, so errors with ShowErrors false but warnings with
          // ShowWarnings true still give true.
          isVisible = report.HasErrors && ShowErrors || report.HasWarnings && ShowWarnings;
        }

        // An explicit Visible = false set through the setter still hides the control even when the
        // report has entries.
        return isVisible && base.Visible;
      }
      set
      {
        base.Visible = value;
      }
    }

    public ErrorSummaryTooltip() : base("div")
    {
      ShowErrors = true;
      ShowWarnings = true;
      m_SitecoreContext = new SitecoreContextWrapper();
    }

    protected override void RenderContents(HtmlTextWriter p_Writer)
    {
      if (Component != null)
      {
        var renderer = new ErrorSummaryTooltipRenderer(Component.GetConfigurationReport(), ShowErrors, ShowWarnings);
        renderer.RenderContent(p_Writer);
      }
    }
  }
}
