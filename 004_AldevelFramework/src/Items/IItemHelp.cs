/*
 * Holds an item's help text, tooltip and help link.
 */
namespace Aldevel.Framework.Items
{
  public interface IItemHelp
  {
    string Link { get; }
    string Text { get; }
    string ToolTip { get; }
  }
}
