/*
 * Gets the standard values item of a rendering's parameters template for a given item and returns
 * it as an IItem.
 */
using Aldevel.Framework.CNL;
using Sitecore.Data.Items;

namespace Aldevel.Framework.Items
{
   public class RenderingItemWrapper : IRenderingItem
   {
      public IItem GetStandardValuesItemFromParametersTemplate(IItem p_Item)
      {
         Precondition.NotNull(p_Item, () => p_Item);

         // The result is wrapped without a null check before being returned.
         return new ItemWrapper(RenderingItem.GetStandardValuesItemFromParametersTemplate(p_Item.SitecoreItem));
      }
   }
}
