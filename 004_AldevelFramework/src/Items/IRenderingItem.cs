namespace Aldevel.Framework.Items
{
  /// <summary>
  /// Wraps a rendering item.
  /// </summary>
  public interface IRenderingItem
  {
    /// <summary>
    /// Returns standard values of the rendering's parameters template for the given item.
    /// </summary>
    IItem GetStandardValuesItemFromParametersTemplate(IItem p_Item);
  }
}
