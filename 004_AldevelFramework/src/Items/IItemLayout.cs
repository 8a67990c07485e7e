/*
 * Identifies an item's layout by ID, name, display name, file path and control.
 */
namespace Aldevel.Framework.Items
{
  public interface IItemLayout
  {
    string Control { get; }
    string DisplayName { get; }
    string FilePath { get; }
    string Id { get; }
    string Name { get; }
  }
}
