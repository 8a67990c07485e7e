/*
 * Adapts Sitecore ItemAxes to IItemAxes and offers one ancestry test against a framework IItem.
 */
using Aldevel.Framework.CNL;
using Sitecore.Data.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Threads;

namespace Aldevel.Framework.Items
{
   public class ItemAxesWrapper : IItemAxes
   {
      private readonly ItemAxes m_ItemAxes;

      public ItemAxesWrapper(ItemAxes p_ItemAxes)
      {
         Precondition.NotNull(p_ItemAxes, () => p_ItemAxes);

         m_ItemAxes = p_ItemAxes;
      }

      public bool IsAncestorOf(IItem p_Item)
      {
         Precondition.NotNull(p_Item, () => p_Item);

         // The IItem is unwrapped to its SitecoreItem, so the test runs on Sitecore items.
         return m_ItemAxes.IsAncestorOf(p_Item.SitecoreItem);
      }
   }
}
