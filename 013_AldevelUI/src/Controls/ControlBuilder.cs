/*
 * Builds small labeled Sheer UI inputs wrapped in page editor panels: a radio button, a checkbox
 * with a label, and a labeled numeric field. Each public method returns a panel that holds the
 * input. The checkbox and numeric field also get a label panel from a private helper. Layout
 * relies on inline float, height and width styles.
 */
using System;
using System.Web.UI;
using Aldevel.Framework.Utils;
using Sitecore;
using Sitecore.ContentSearch.Utilities;
using Sitecore.Diagnostics;
using Sitecore.Shell.Applications.ContentEditor;
using Sitecore.StringExtensions;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;
using Literal = Sitecore.Web.UI.HtmlControls.Literal;
using Control = System.Web.UI.Control;
using Label = Sitecore.Web.UI.HtmlControls.Label;
using Panel = Sitecore.Web.UI.HtmlControls.Panel;

namespace Aldevel.UI.Controls
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ControlBuilder
  {
    public PageEditorPanel CreateAldevelRadioButton(bool p_Checked, string p_Header, string p_Tooltip, string p_Id, string p_Name, string p_Value)
    {
      PageEditorPanel panel = new PageEditorPanel
      {
        Margin = "7px 0 7px 0"
      };

      Radiobutton button = new Radiobutton
      {
        Checked = p_Checked,
        Header = p_Header,
        ID = p_Id,
        Name = p_Name,
        ToolTip = p_Tooltip,
        Value = p_Value
      };

      // Floats the button to the left, while the panel's vertical margin spaces consecutive radio
      // buttons.
      button.SetFloat("Left");

      panel.Controls.Add(button);

      return panel;
    }

    public Panel CreateAldevelCheckbox(bool p_Checked, string p_Header, string p_Tooltip, string p_Id, bool p_Disabled)
    {
      Panel panelCheckbox = GetCheckboxPanel(p_Header, p_Tooltip);

      Checkbox enableTagBoosting = new Checkbox
      {
        Checked = p_Checked,
        ID = p_Id,
        Disabled = p_Disabled,
        Change = "event:checkboxchange"
      };
      enableTagBoosting.Style.Add("vertical-align", "middle");
      // Added after the label inside the panel and floated left.
      enableTagBoosting.SetFloat("left");

      panelCheckbox.Controls.Add(enableTagBoosting);

      return panelCheckbox;
    }

    public Panel CreateNumericalInputField(string p_InputValue, string p_Label, string p_ToolTip, string p_Id, bool p_AddChangeEvent)
    {
      Panel configPanel = GetFieldPanel(p_Label, p_ToolTip);
      Control fieldControl = AddNumericalField(p_InputValue, p_Id, p_AddChangeEvent);

      configPanel.Controls.Add(fieldControl);

      return configPanel;
    }

    private Panel GetCheckboxPanel(string p_Label, string p_Tooltip)
    {
      Panel panel = new PageEditorPanel();

      Label label = new Label
      {
        ToolTip = p_Tooltip
      };
      label.Controls.Add(new Literal(p_Label));
      label.Style.Add("vertical-align", "middle");

      panel.Controls.Add(label);
      // A fixed 20px row height, while numeric field rows use 35px.
      panel.SetHeight("20px");

      return panel;
    }

    private Panel GetFieldPanel(string p_Label, string p_ToolTip)
    {
      Panel panel = new PageEditorPanel();

      Label fieldLabel = new Label
      {
        ToolTip = p_ToolTip
      };
      fieldLabel.Controls.Add(new Literal(p_Label));
      fieldLabel.SetFloat("left");
      // A line height equal to the 35px panel height vertically centers the label text.
      fieldLabel.SetLineHeight("35px");

      panel.Controls.Add(fieldLabel);
      panel.SetHeight("35px");
      return panel;
    }

    private Number AddNumericalField(string p_InputValue, string p_Id, bool p_AddChangeEvent)
    {
      Number valueHolder = new Number
      {
        ID = p_Id,
        Value = p_InputValue
      };
      // Without the flag the numeric input posts no change event, so edits are only seen when its
      // value is read later.
      if (p_AddChangeEvent)
      {
        valueHolder.Change = "event:change";
      }
      valueHolder.SetFloat("right");
      // The input floats right at 65% width, leaving the remaining space for the left-floated
      // label.
      valueHolder.SetWidth("65%");

      return valueHolder;
    }
  }
}
