/*
 * Brings the admin service's foreign keys in line with a foreign key configuration. It reads the
 * keys the service already holds and translates each configured key and value field name into the
 * Aldevel format. Each configured pair is then sorted into keys to add and keys to remove.
 * Removals are sent before additions, each as one batch, and a call is skipped when its list is
 * empty. Keys on the service that are absent from the configuration are left untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.AdminService;
using Aldevel.AdminService.AdminService;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration.ForeignKeys;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;

namespace Aldevel.AbstractLayer.ForeignKeys {
  public class AdminModuleForeignKeysHandler : IForeignKeysHandler {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IAdminServiceClient m_AdminServiceClient;
    private readonly IFieldNameTranslator m_FieldNameTranslator;

    public AdminModuleForeignKeysHandler(IAdminServiceClient p_AdminServiceClient, IFieldNameTranslator p_FieldNameTranslator) {
      Precondition.NotNull(p_AdminServiceClient, () => () => p_AdminServiceClient);
      Precondition.NotNull(p_FieldNameTranslator, () => () => p_FieldNameTranslator);

      m_AdminServiceClient  = p_AdminServiceClient;
      m_FieldNameTranslator = p_FieldNameTranslator;
    }

    public void UpdateForeignKeys(ForeignKeysConfiguration p_ForeignKeysConfiguration) {
      s_Logger.TraceEntering(nameof(UpdateForeignKeys));
      Precondition.NotNull(p_ForeignKeysConfiguration, () => () => p_ForeignKeysConfiguration);

      IEnumerable<ForeignKeyConfig> l_ExistingForeignKeys  = m_AdminServiceClient.GetForeignKeys();
      List<ForeignKeyConfig>        l_ForeignKeysToAdd     = new List<ForeignKeyConfig>();
      List<ForeignKeyConfig>        l_ForeignKeysToRemove  = new List<ForeignKeyConfig>();

      foreach (ForeignKeyConfiguration l_ForeignKeyToAdd in p_ForeignKeysConfiguration.ForeignKeys) {
        string l_TranslatedKeyField    = m_FieldNameTranslator.TranslateToAldevelFormat(l_ForeignKeyToAdd.KeyInfo.FieldName);
        string l_TranslatedValueField  = m_FieldNameTranslator.TranslateToAldevelFormat(l_ForeignKeyToAdd.ValueInfo.FieldName);

        s_Logger.Info("Adding a new foreign key with name {0} and value {1}", l_ForeignKeyToAdd.KeyInfo.FieldName, l_ForeignKeyToAdd.ValueInfo.FieldName);

        // Matching uses the translated key field only, with case-sensitive string Equals; the
        // value field decides what happens next.
        ForeignKeyConfig l_ExistingKey = l_ExistingForeignKeys.FirstOrDefault(key => key.KeyField.Equals(l_TranslatedKeyField));

        ForeignKeyConfig l_ForeignKeyConfig = new ForeignKeyConfig {
          KeyField    = l_TranslatedKeyField,
          ValueField  = l_TranslatedValueField
        };

        // There are three outcomes. The same key with the same value does nothing. The same key
        // with a different value goes into both lists. An unknown key is only added. Example: the
        // service has key a with value b and the configuration says a with c, so the pair (a, c)
        // lands in the remove list and the add list.
        if(l_ExistingKey != null) {
          if(l_ExistingKey.ValueField != l_TranslatedValueField) {
            s_Logger.Info("Value of foreign key with name {0} has changed. This key will be deleted and recreated.", l_ForeignKeyToAdd.KeyInfo.FieldName, l_ForeignKeyToAdd.ValueInfo.FieldName);

            l_ForeignKeysToRemove.Add(l_ForeignKeyConfig);
            l_ForeignKeysToAdd.Add(l_ForeignKeyConfig);
          }
        }
        else {
          l_ForeignKeysToAdd.Add(l_ForeignKeyConfig);
        }
      }

      // Removal is sent first, so a changed key is gone before its recreated form is added.
      if(l_ForeignKeysToRemove.Any()) {
        m_AdminServiceClient.RemoveForeignKeys(l_ForeignKeysToRemove);
      }

      if(l_ForeignKeysToAdd.Any()) {
        m_AdminServiceClient.AddForeignKeys(l_ForeignKeysToAdd);
      }

      s_Logger.TraceExiting(nameof(UpdateForeignKeys));
    }
  }
}
