/*
 * Specializes FieldPickerField by overriding only ControlName, so the numeric field picker dialog
 * control is opened.
 */
using System;
namespace Aldevel.UI.Controls
{
  [Obsolete(message: "This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class NumericFieldPickerField : FieldPickerField
  {
    protected override string ControlName
    {
      get { return "control:Aldevel.UI.CustomFields.NumberFieldPickerDialog"; }
    }
  }
}
