/*
 * Copies every field value from one item onto another in a single edit while security is disabled.
 * On any exception the copy is logged and the target's pending changes are rejected, so a partial
 * copy is not kept.
 */
using System;
using System.Linq;
using Aldevel.Framework.CNL;
using System.Reflection;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Log;
using Aldevel.Framework.Security;
using Aldevel.Framework.Threads;

namespace Aldevel.Framework.Items
{
   public class ItemFieldsDuplicator : IItemFieldsDuplicator
   {
      /// <summary>
      /// One logger is shared by all instances.
      /// </summary>
      private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      /// <summary>
      /// Supplies the disabler that lifts security checks for the whole edit.
      /// </summary>
      private readonly ISecurityDisablerFactory m_SecurityDisablerFactory;

      public ItemFieldsDuplicator(ISecurityDisablerFactory p_SecurityDisablerFactory)
      {
         Precondition.NotNull(p_SecurityDisablerFactory, () => p_SecurityDisablerFactory);

         m_SecurityDisablerFactory = p_SecurityDisablerFactory;
      }

      public void CopyAllFieldsFromItemToTarget(IItem p_Source, IItem p_Target)
      {
         Precondition.NotNull(p_Source, () => p_Source);
         Precondition.NotNull(p_Target, () => p_Target);

         // Materialized so that Any and ForEach run over one snapshot of the source fields.
         var fields = p_Source.GetItemFields().ToList();

         // A source with no fields skips the edit entirely, so the target is never put into edit
         // mode.
         if (fields.Any())
         {
            // The using block lets the disabler's Dispose end the security override even when the
            // catch path runs.
            using (m_SecurityDisablerFactory.CreateSecurityDisabler())
            {
               try
               {
                  // BeginEdit must come before any SetFieldValue, and EndEdit commits. If a set
                  // throws, EndEdit is skipped and the catch rejects the pending changes.
                  p_Target.BeginEdit();
                  fields.ForEach(field => p_Target.SetFieldValue(field.Id, field.Value));
                  p_Target.EndEdit();
               }
               catch (Exception exception)
               {
                  s_Logger.Error("An error occurred when trying to copy the original fields from a branch data source. Rejecting the changes.", exception);
                  // The exception is logged and swallowed, so the caller is not told the copy
                  // failed.
                  p_Target.RejectChanges();
               }
            }
         }
      }
   }
}
