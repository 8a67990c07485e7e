/*
 * Marks a field control as one whose change toggles dependent fields: it wires the
 * hideDependentFields script on change and sets the matching CSS classes.
 */
using Aldevel.UI.Controls.CustomFields;

namespace Aldevel.UI.Controls.Controls.Helpers
{
  public static class DependentFieldHelper
  {
    public static void SetControlProperties(IHideDependentField p_Control)
    {
      p_Control.Attributes["onchange"] = "hideDependentFields(this)";
      // This replaces any existing class string instead of appending to it.
      p_Control.Class = "scContentControlCheckbox hide-dependent-fields scCheckBox";
    }
  }
}
