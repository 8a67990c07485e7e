/*
 * Field picker field whose ControlName opens the sort field picker dialog.
 */
using System;

namespace Aldevel.UI.Controls
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class SortFieldPickerField : FieldPickerField
  {
    protected override string ControlName
    {
      get { return "control:Aldevel.UI.CustomFields.SortFieldPickerDialog"; }
    }
  }
}
