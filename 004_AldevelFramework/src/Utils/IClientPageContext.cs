/*
 * Finds the item for a placeholder key in a database, given a layout definition string.
 */
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;

namespace Aldevel.Framework.Utils
{
  public interface IClientPageContext
  {
    IItem GetPlaceholderItem(string p_PlaceholderKey, IDatabaseWrapper p_Database, string p_LayoutDefinition);
  }
}
