/*
 * Returns the children of an item, gathered recursively through all levels below it.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Items
{
  public interface IItemChildrenFetcher
  {
    IEnumerable<IItem> GetChildrenRecursivelyForItem( IItem p_Item );
  }
}
