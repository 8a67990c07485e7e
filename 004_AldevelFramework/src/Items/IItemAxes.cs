/*
 * Answers whether this item is an ancestor of another given item.
 */
namespace Aldevel.Framework.Items
{
  public interface IItemAxes
  {
    bool IsAncestorOf(IItem p_Item);
  }
}
