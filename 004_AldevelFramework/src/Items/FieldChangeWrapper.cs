/*
 * Exposes a Sitecore FieldChange through IFieldChange. It passes through the field id, language,
 * version, new and original values, and whether the field is being removed.
 */
using Aldevel.Framework.CNL;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Globalization;
using Aldevel.Framework.Log;
using Aldevel.Framework.Threads;

namespace Aldevel.Framework.Items
{
   public class FieldChangeWrapper : IFieldChange
   {
      private readonly FieldChange m_Change;

      public ID FieldId => m_Change.FieldID;

      public Language Language => m_Change.Language;

      /// <summary>
      /// When this is true, the field is being removed, and Value may not hold a meaningful new
      /// value.
      /// </summary>
      public bool RemoveField => m_Change.RemoveField;

      public string Value => m_Change.Value;

      public string OriginalValue => m_Change.OriginalValue;

      public Version Version => m_Change.Version;

      public FieldChangeWrapper(FieldChange p_Change)
      {
         Precondition.NotNull(p_Change, () => p_Change);

         m_Change = p_Change;
      }
   }
}
