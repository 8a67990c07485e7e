/*
 * Creates IIndexableWrapper instances from either a ContentSearch IIndexable or a framework IItem.
 */
using Aldevel.Framework.CNL;
using Sitecore.ContentSearch;

namespace Aldevel.Framework.Items
{
   public class IndexableWrapperFactory : IIndexableWrapperFactory
   {
      public IIndexableWrapper GetIndexableWrapper(IIndexable p_Indexable)
      {
         Precondition.NotNull(p_Indexable, () => p_Indexable);

         return new IndexableWrapper(p_Indexable);
      }

      public IIndexableWrapper GetIndexableWrapper(IItem p_Item)
      {
         Precondition.NotNull(p_Item, () => p_Item);

         // The item is first converted with its ToIndexable method, so both overloads end up
         // wrapping an IIndexable.
         return new IndexableWrapper(p_Item.ToIndexable());
      }
   }
}
