/*
 * Wraps Sitecore ItemChanges as IItemChanges. It lists every field change as an IFieldChange and
 * looks up a single field's change by id.
 */
using System.Collections.Generic;
using Aldevel.Framework.Collections;
using Sitecore.Data;
using Sitecore.Data.Items;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Items
{
   public class ItemChangesWrapper : IItemChanges
   {
      private readonly ItemChanges m_Changes;

      /// <summary>
      /// FieldChanges is a non-generic collection, so Cast&lt;FieldChange&gt; types it before each
      /// change is projected into a FieldChangeWrapper. The projection is lazy.
      /// </summary>
      public IEnumerable<IFieldChange> FieldChanges => m_Changes.FieldChanges.Cast<FieldChange>().SelectOrDefault(change => new FieldChangeWrapper(change));

      public ItemChangesWrapper(ItemChanges p_ItemChanges)
      {
         Precondition.NotNull(p_ItemChanges, () => p_ItemChanges);

         m_Changes = p_ItemChanges;
      }

      /// <summary>
      /// Follows the Try pattern: the out value is null and the result false unless the field is
      /// modified.
      /// </summary>
      public bool TryGetFieldChange(ID p_FieldId, out IFieldChange p_FieldChange)
      {
         var result = false;
         p_FieldChange = null;

         // IsFieldModified is checked first, so the indexer is read only for a field known to have
         // a change.
         if (m_Changes.IsFieldModified(p_FieldId))
         {
            p_FieldChange = new FieldChangeWrapper(m_Changes.FieldChanges[p_FieldId]);
            result = true;
         }

         return result;
      }
   }
}
