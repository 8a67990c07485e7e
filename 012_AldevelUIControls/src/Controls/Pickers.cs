/*
 * Declares four field-picker fields that differ only in ControlName, each returning a "control:"
 * reference to a different dialog class under Aldevel.UI.Controls.CustomFields; everything else
 * comes from FieldPickerField.
 */
namespace Aldevel.UI.Controls.Controls
{
    public class FacetFieldPickerField : FieldPickerField
    {
        protected override string ControlName
        {
            get { return "control:Aldevel.UI.Controls.CustomFields.FacetFieldPickerDialog"; }
        }
    }

    public class NumericFieldPickerField : FieldPickerField
    {
        protected override string ControlName
        {
           get { return "control:Aldevel.UI.Controls.CustomFields.NumericFieldPickerDialog"; }
        }
    }

    public class NumericOrDateFieldPickerField : FieldPickerField
    {
        protected override string ControlName
        {
            get { return "control:Aldevel.UI.Controls.CustomFields.NumberOrDateFieldPickerDialog"; }
        }
    }

    public class SortFieldPickerField : FieldPickerField
    {
        protected override string ControlName
        {
            get { return "control:Aldevel.UI.Controls.CustomFields.SortFieldPickerDialog"; }
        }
    }
}
