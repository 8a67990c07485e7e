/*
 * Range pickers that differ only in the range template ID and the caption key shown for the empty
 * choice. Two template IDs are shared: the numeric pickers use one and the date pickers use the
 * other. Each "Dynamic" variant differs from its counterpart only in its caption key.
 */
namespace Aldevel.UI.Controls.Controls
{
  public class DynamicCustomDateRangePicker : BaseControls.CustomRangePicker
  {
    protected override string CustomRangeTemplateId => "{2F39EE42-07A6-45C0-B633-C8BD363E457E}";

    /// <summary>
    /// Used as a key for the header caption of the empty entry.
    /// </summary>
    protected override string EmptyHeaderCaptionKey => "Select a date ranges definition";
  }

  public class DynamicCustomNumericRangePicker : BaseControls.CustomRangePicker
  {
    protected override string CustomRangeTemplateId => "{E37A3A80-4CA3-478A-8499-15ABE5FC1862}";

    protected override string EmptyHeaderCaptionKey => "Select a ranges definition";
  }

  public class CustomNumericRangePicker : BaseControls.CustomRangePicker
  {
    protected override string CustomRangeTemplateId => "{E37A3A80-4CA3-478A-8499-15ABE5FC1862}";

    protected override string EmptyHeaderCaptionKey => "Automatic ranges definition";
  }

  public class CustomDateRangePicker : BaseControls.CustomRangePicker
  {
    protected override string CustomRangeTemplateId => "{2F39EE42-07A6-45C0-B633-C8BD363E457E}";

    protected override string EmptyHeaderCaptionKey => "Automatic date ranges definition";
  }
}
