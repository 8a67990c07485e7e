/*
 * Static-shaped builders for labelled form rows in the page editor: a radio button in a margined
 * panel, a checkbox beside its label, and a number input beside a floating label. Each public
 * method creates a fresh container, fills it, and returns it for the caller to add. The private
 * helpers build the label panels and the number field that the public methods combine.
 */
using Aldevel.UI.Controls.Controls.BaseControls;
using Sitecore.Shell.Applications.ContentEditor;
using Sitecore.StringExtensions;
using Sitecore.Web.UI.HtmlControls;
using System.Web.UI;
using Checkbox = Sitecore.Web.UI.HtmlControls.Checkbox;

namespace Aldevel.UI.Controls.Controls.Helpers
{
  public class ControlBuilder
  {
    /// <summary>
    /// Wraps the radio button in its own panel with vertical margins so stacked buttons are spaced
    /// apart. The radio button floats left inside it.
    /// </summary>
    public PageEditorPanel CreateAldevelRadioButton(bool p_Checked, string p_Header, string p_Tooltip, string p_Id, string p_Name, string p_Value)
    {
      PageEditorPanel radioButtonContainer = new PageEditorPanel();
      radioButtonContainer.Margin = "7px 0 7px 0";

      Radiobutton rb = new Radiobutton
      {
        Checked = p_Checked,
        Header = p_Header,
        ID = p_Id,
        Name = p_Name,
        ToolTip = p_Tooltip,
        Value = p_Value
      };
      rb.SetFloat("Left");
      radioButtonContainer.Controls.Add(rb);
      return radioButtonContainer;
    }

    /// <summary>
    /// The label panel is built first, so the checkbox is added after the label inside a 20px-high
    /// panel. Edits raise "event:checkboxchange", which is distinct from the "event:change" used by
    /// the number inputs.
    /// </summary>
    public Panel CreateAldevelCheckbox(bool p_Checked, string p_Header, string p_Tooltip, string p_Id, bool p_Disabled)
    {
      Panel boostingCheckboxContainer = GetCheckboxPanel(p_Header, p_Tooltip);

      Checkbox checkbox = new Checkbox
      {
        Checked = p_Checked,
        ID = p_Id,
        Disabled = p_Disabled,
        Change = "event:checkboxchange"
      };

      checkbox.Style.Add("vertical-align", "middle");
      checkbox.SetFloat("left");
      boostingCheckboxContainer.Controls.Add(checkbox);
      return boostingCheckboxContainer;
    }

    /// <summary>
    /// Returns a 35px-high panel with the label floated left and the number input floated right.
    /// </summary>
    public Panel CreateNumericalInputField(string p_InputValue, string p_Label, string p_ToolTip, string p_Id, bool p_AddChangeEvent)
    {
      var panelField = GetFieldPanel(p_Label, p_ToolTip);
      Number boostingInputNumber = AddNumericalField(p_InputValue, p_Id, p_AddChangeEvent);
      panelField.Controls.Add(boostingInputNumber);
      return panelField;
    }

    /// <summary>
    /// The label and the checkbox both use middle vertical alignment so they line up on the short
    /// row.
    /// </summary>
    private Panel GetCheckboxPanel(string p_Label, string p_Tooltip)
    {
      PageEditorPanel panel = new PageEditorPanel();
      Label labelCheckbox = new Label
      {
        ToolTip = p_Tooltip
      };
      labelCheckbox.Controls.Add(new Literal(p_Label));
      labelCheckbox.Style.Add("vertical-align", "middle");
      panel.Controls.Add(labelCheckbox);
      panel.SetHeight("20px");
      return panel;
    }

    /// <summary>
    /// The label's 35px line height matches the panel height, which centres the text vertically on
    /// the row.
    /// </summary>
    private Panel GetFieldPanel(string p_Label, string p_ToolTip)
    {
      PageEditorPanel panel = new PageEditorPanel();
      Label labelField = new Label
      {
        ToolTip = p_ToolTip
      };
      labelField.Controls.Add(new Literal(p_Label));
      labelField.SetFloat("left");
      labelField.SetLineHeight("35px");
      panel.Controls.Add(labelField);
      panel.SetHeight("35px");
      return panel;
    }

    /// <summary>
    /// A change event is wired only on request, so callers can build inputs that do not post back
    /// on edit.
    /// </summary>
    private Number AddNumericalField(string p_InputValue, string p_Id, bool p_AddChangeEvent)
    {
      Number label = new Number {
        ID = p_Id,
        Value = p_InputValue
      };

      if (p_AddChangeEvent)
      {
        label.Change = "event:change";
      }

      label.SetFloat("right");
      label.SetWidth("65%");
      return label;
    }
  }
}
