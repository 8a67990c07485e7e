/*
 * Base class for content editor controls. The constructor applies the shared content-control CSS
 * class, turns on activation, binds the change event in view state, and creates the localized
 * labels, the sheer response wrapper and the control builder that subclasses use. A numeric input
 * built by CreateNumericalInputField gets an ID derived from its label plus "input".
 * GetCompositeControlNumericalInput finds it again with the same derivation, so it must be passed
 * that same label.
 */
using System;
using Aldevel.Framework.Utils;
using Aldevel.UI.Controls.Controls.Helpers;
using Aldevel.UI.Controls.Dependencies;
using Aldevel.UI.Core.ServiceLocator;
using Aldevel.UI.Core.Strings;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Shell.Applications.ContentEditor;

namespace Aldevel.UI.Controls.Controls
{
  public abstract class AldevelControl : Sitecore.Web.UI.HtmlControls.Control
  {
    protected ControlBuilder ControlBuilder { get; private set; }

    protected AldevelControl()
    {
      Class = "scContentControl";
      Activation = true;

      // Labels come from the static service locator and are not injected.
      Labels = StaticServiceRegistrer.GetService<ILocalizedStringFetcher>();
      SetViewStateString("Change", "event:change");
      SheerResponse = new SheerResponseWrapper();
      ControlBuilder = new ControlBuilder();
    }

    protected Panel CreateNumericalInputField(string p_InputValue, string p_Label, string p_ToolTip, bool p_AddChangeEvent = true)
    {
      return ControlBuilder.CreateNumericalInputField(p_InputValue, p_Label, p_ToolTip, GetID(p_Label + "input"), p_AddChangeEvent);
    }

    protected Number GetCompositeControlNumericalInput(string p_Id)
    {
      // Returns null when no control has this ID or when the control found is not a Number.
      return FindControl(GetID(p_Id + "input")) as Number;
    }

    protected void SetControlVisibility(Control p_Control, bool p_Visible)
    {
      SetControlVisibility(p_Control, p_Visible, "block");
    }

    protected void SetControlVisibility(Control p_Control, bool p_Visible, String p_ShowStyle)
    {
      // A null control is ignored rather than raising an error.
      if (p_Control != null)
      {
        if (p_Visible)
        {
          p_Control.Show(p_ShowStyle);
        }
        else
        {
          p_Control.Hide();
        }
      }
    }

    protected ILocalizedStringFetcher Labels { get; private set; }

    protected ISheerResponse SheerResponse { get; private set; }
  }
}
