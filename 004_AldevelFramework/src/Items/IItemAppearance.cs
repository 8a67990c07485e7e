/*
 * Read-only presentation settings of an item, such as display name, icon, descriptions, hidden and
 * read-only flags, and sort order.
 */
namespace Aldevel.Framework.Items
{
  public interface IItemAppearance
  {
    string DisplayName { get; }
    bool Hidden { get; }
    string Icon { get; }
    string LongDescription { get; }
    bool ReadOnly { get; }
    string Ribbon { get; }
    string ShortDescription { get; }
    string Skin { get; }
    int Sortorder { get; }
    string Style { get; }
    string Thumbnail { get; }
  }
}
