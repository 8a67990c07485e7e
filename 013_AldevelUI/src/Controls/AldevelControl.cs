using Aldevel.Framework.CNL;
using Sitecore.Shell.Applications.ContentEditor;
using Sitecore.Web.UI.HtmlControls;
using Control = Sitecore.Web.UI.HtmlControls.Control;
using System;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Controls
{
  /// <summary>
  /// Abstract base class that provides tools to manage a Aldevel control.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public abstract class AldevelControl : Control
  {
    protected ControlBuilder ControlBuilder { get; private set; }
    protected ILocalizedStringFetcher Labels { get; private set; }
    protected ISheerResponse SheerResponse { get; private set; }

    #region Constructors

    public AldevelControl()
    {
      Class = "scContentControl";
      Activation = true;
      Labels = LocalizedStringFetcherFactory.GetDefault();
      // Registers the change event name so that edits raise "event:change" messages for this
      // control.
      SetViewStateString("Change", "event:change");

      SheerResponse = new SheerResponseWrapper();
      ControlBuilder = new ControlBuilder();
    }

    #endregion

    /// <summary>
    /// Creates a numerical input field based on the specified parameters.
    /// </summary>
    protected Panel CreateNumericalInputField(string p_InputValue,
                                              string p_Label,
                                              string p_ToolTip,
                                              bool p_AddChangeEvent = true)
    {
      // The child input ID is the label plus "input". GetCompositeControlNumericalInput rebuilds
      // the same ID, so callers must pass the same label text to both.
      return ControlBuilder.CreateNumericalInputField(p_InputValue, p_Label, p_ToolTip, GetID(p_Label + "input"), p_AddChangeEvent);
    }

    /// <summary>
    /// Returns the specified control's numerical input child control.
    /// </summary>
    protected Number GetCompositeControlNumericalInput(string p_Id)
    {
      // Returns null when no child has that ID or the child is not a Number.
      return FindControl(GetID(p_Id + "input")) as Number;
    }

    /// <summary>
    /// Control a control's visibility
    /// </summary>
    protected void SetControlVisibility(Control p_Control, bool p_Visible)
    {
      // Controls shown through this overload get display "block".
      SetControlVisibility(p_Control, p_Visible, "block");
    }

    /// <summary>
    /// Control a control's visibility
    /// </summary>
    protected void SetControlVisibility(Control p_Control, bool p_Visible, string p_ShowStyle)
    {
      // A null control is ignored rather than reported.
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
  }
}
