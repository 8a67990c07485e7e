using Aldevel.Framework.Items;

namespace Aldevel.UI.Controls.Validators.Validation
{
  /// <summary>
  /// Validates the content of an item for a custom numeric range.
  /// </summary>
  public interface ICustomNumericRangeItemValidator
  {
    /// <summary>
    /// Validates the given Item.
    /// </summary>
    /// <param name="p_Item">The item to validate.</param>
    ValidationResult ValidateCustomNumericRangeItem(IItem p_Item);
  }
}
