using Aldevel.Framework.Items;

namespace Aldevel.UI.Controls.Validators.Validation
{
  /// <summary>
  /// Validates the content of an item for a custom date range.
  /// </summary>
  public interface ICustomDateRangeItemValidator
  {
    /// <summary>
    /// Validates the given Item.
    /// </summary>
    /// <param name="p_Item">The item.</param>
    ValidationResult ValidateCustomDateRangeItem(IItem p_Item);
  }
}
