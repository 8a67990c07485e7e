/*
 * Lazily walks all descendants of an item depth-first, using an explicit stack in place of
 * recursion.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using System.Linq;
using Aldevel.Framework.Log;
using Aldevel.Framework.Threads;
using Sitecore.Collections;

namespace Aldevel.Framework.Items
{
   public class ItemChildrenFetcher : IItemChildrenFetcher
   {
      public IEnumerable<IItem> GetChildrenRecursivelyForItem(IItem p_Item)
      {
         Precondition.NotNull(p_Item, () => p_Item);

         // The stack is seeded with the children, so p_Item itself is never yielded. Null children
         // are filtered out at every level.
         var itemsToTraverse = new Stack<IItem>(p_Item.GetChildren(ChildListOptions.AllowReuse).Where(child => child != null));
         // Pushing siblings in order and popping from the top visits them last-first. For children
         // A and B: B is yielded, B's subtree is fully walked, then A.
         while (itemsToTraverse.Any())
         {
            var itemToTraverse = itemsToTraverse.Pop();
            yield return itemToTraverse;

            // Children are fetched only after the parent is yielded, so a consumer that stops
            // early never loads deeper levels.
            var childrenOfItem = itemToTraverse.GetChildren(ChildListOptions.AllowReuse).Where(child => child != null);
            foreach (var child in childrenOfItem)
            {
               itemsToTraverse.Push(child);
            }
         }
      }
   }
}
