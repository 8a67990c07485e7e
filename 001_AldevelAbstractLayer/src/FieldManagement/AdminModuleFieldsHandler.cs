/*
 * Brings the admin service's field set for an index in line with the field configs that the
 * indexing configuration defines. UpdateFieldSetAndFields loads the complete configs through the
 * utility and marks every field used by a foreign key as a facet. It then makes sure the field set
 * exists and reads its Sitecore-sourced fields. Fields are paired by name: set fields with no
 * match or with differing settings are deleted, and config fields that are unmatched or mismatched
 * are converted and added in batches. The batch size is shared mutable state, and each failed add
 * lowers it for every later call on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.AdminService;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration.ForeignKeys;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch.Maintenance;
using CesFieldConfig = Aldevel.AdminService.AdminService.FieldConfig;
using FieldSourceType = Aldevel.AdminService.AdminService.FieldSourceType;

namespace Aldevel.AbstractLayer.FieldManagement {
  /// <summary>
  /// Handles fields cache in the context of Aldevel indexing.
  /// </summary>
  public class AdminModuleFieldsHandler : IAdminModuleFieldsHandler {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IAdminServiceClient m_AdminServiceClient;
    private readonly IFieldsHandlerUtility m_FieldsHandlerUtility;
    private readonly FieldConfigConverter m_FieldConfigConverter;
    private readonly IIndexDatabaseProperties m_IndexDatabaseProperties;
    /// <summary>
    /// Not readonly because CreateFieldsWithErrorHandling lowers it after a failed add, and the
    /// lowered value carries over to later updates. It never reaches zero, since a step down to
    /// zero rethrows instead of being stored.
    /// </summary>
    private int m_FieldsBatchSize;

    [Obsolete("Use the \"IndexDatabaseProperties\" member instead.")]
    public IIndexPropertyStore PropertyStore => m_IndexDatabaseProperties.PropertyStore;

    public IIndexDatabaseProperties IndexDatabaseProperties => m_IndexDatabaseProperties;

    /// <summary>
    /// Wraps the given property store in database properties through the factory, then chains to
    /// the main constructor.
    /// </summary>
    [Obsolete("Use \"AdminModuleFieldsHandler(IFieldsHandlerUtility, FieldConfigConverter, IIndexDatabaseProperties, IAdminServiceClient, int)\" instead.")]
    public AdminModuleFieldsHandler(IFieldsHandlerUtility p_FieldsHandlerUtility, FieldConfigConverter p_FieldConfigConverter, IIndexPropertyStore p_PropertyStore, IAdminServiceClient p_AdminServiceClient, int p_FieldsBatchSize)
      : this(p_FieldsHandlerUtility, p_FieldConfigConverter, new IndexDatabasePropertiesFactory().CreateIndexDatabaseProperties(p_PropertyStore), p_AdminServiceClient, p_FieldsBatchSize) { }

    public AdminModuleFieldsHandler(IFieldsHandlerUtility p_FieldsHandlerUtility, FieldConfigConverter p_FieldConfigConverter, IIndexDatabaseProperties p_DatabaseProperties, IAdminServiceClient p_AdminServiceClient, int p_FieldsBatchSize) {
      s_Logger.TraceEntering("AdminModuleFieldsHandler");
      Precondition.NotNull(p_FieldsHandlerUtility, () => () => p_FieldsHandlerUtility);
      Precondition.NotNull(p_FieldConfigConverter, () => () => p_FieldConfigConverter);
      Precondition.NotNull(p_DatabaseProperties, () => () => p_DatabaseProperties);
      Precondition.NotNull(p_AdminServiceClient, () => () => p_AdminServiceClient);
      // A positive size is what lets each pass of the batching loop in CreateFields send and
      // remove at least one field.
      Precondition.IsTrue(p_FieldsBatchSize > 0, "The fields batch size must be positive.");

      m_FieldsHandlerUtility = p_FieldsHandlerUtility;
      m_FieldConfigConverter = p_FieldConfigConverter;
      m_AdminServiceClient = p_AdminServiceClient;
      m_IndexDatabaseProperties = p_DatabaseProperties;
      m_FieldsBatchSize = p_FieldsBatchSize;
      s_Logger.TraceExiting("AdminModuleFieldsHandler");
    }

    /// <summary>
    /// Will create if necessary and fill cache of fields comming from indexing configuration
    /// </summary>
    public void InitializeFieldsCache(string p_IndexName) {
      Precondition.NotEmpty(p_IndexName, () => () => p_IndexName);

      // The call is made for its effect alone; the returned configs are discarded here.
      m_FieldsHandlerUtility.GetCompleteFieldConfigs(p_IndexName);
    }

    /// <summary>
    /// Detects changes in field settings and update the CES.
    /// Remove all fields that are not needed anymore
    /// </summary>
    public void UpdateFieldSetAndFields(string p_FieldSetName, string p_IndexName, ForeignKeysConfiguration p_ForeignKeysConfiguration) {
      s_Logger.TraceEntering("UpdateFieldSetAndFields");
      Precondition.NotEmpty(p_FieldSetName, () => () => p_FieldSetName);
      Precondition.NotEmpty(p_IndexName, () => () => p_IndexName);

      // If the field set is missing, GetFieldsFromFieldSet creates it, so it comes back empty and
      // every config field ends up in the add list.
      IList<FieldConfig> sitecoreFields = GetSitecoreFields(p_IndexName, p_ForeignKeysConfiguration);
      IEnumerable<CesFieldConfig> cesFields = GetFieldsFromFieldSet(p_FieldSetName);
      List<CesFieldConfig> cesFieldsToDelete;
      IList<FieldConfig> cesFieldsToAdd;

      GetCesFieldsToDeleteAndAdd(cesFields, sitecoreFields, out cesFieldsToDelete, out cesFieldsToAdd);

      // Deletes run before adds, so a mismatched field is removed under its name before its
      // recreated version is added.
      DeleteFields(cesFieldsToDelete, p_FieldSetName);
      CreateFields(cesFieldsToAdd, p_FieldSetName);
      s_Logger.TraceExiting("UpdateFieldSetAndFields");
    }

    private IEnumerable<CesFieldConfig> GetFieldsFromFieldSet(string p_FieldSetName) {
      EnsureFieldSetExists(p_FieldSetName);
      // Only Sitecore-sourced fields are compared, so fields from other sources in the set are
      // never deleted by this sync.
      return m_AdminServiceClient.GetFieldConfigurationsFromFieldSet(p_FieldSetName).Where(field => field.SourceType == FieldSourceType.Sitecore);
    }

    private IList<FieldConfig> GetSitecoreFields(string p_IndexName, ForeignKeysConfiguration p_ForeignKeysConfiguration) {
      IList<FieldConfig> sitecoreFields = m_FieldsHandlerUtility.GetCompleteFieldConfigs(p_IndexName).ToList();
      ConfigureFieldsForForeignKeys(sitecoreFields, p_ForeignKeysConfiguration);
      return sitecoreFields;
    }

    /// <summary>
    /// Worked example: the set holds A and B, and the configs hold A with equal settings, plus C. A
    /// matches and is taken off the add list, and B has no match so it is deleted, giving delete
    /// [B] and add [C]. If A's settings differed, the result would be delete [A, B] and add [A, C].
    /// </summary>
    private void GetCesFieldsToDeleteAndAdd(IEnumerable<CesFieldConfig> p_CesFields, IEnumerable<FieldConfig> p_SitecoreFields, out List<CesFieldConfig> p_CesFieldsToDelete, out IList<FieldConfig> p_CesFieldsToAdd) {
      CesFieldConfig[] cesFieldsArray = p_CesFields as CesFieldConfig[] ?? p_CesFields.ToArray();
      FieldConfig[] sitecoreFieldsArray = p_SitecoreFields as FieldConfig[] ?? p_SitecoreFields.ToArray();
      p_CesFieldsToDelete = new List<CesFieldConfig>();
      // The add list starts with every config field; only matched fields with equal settings are
      // taken out below.
      p_CesFieldsToAdd = sitecoreFieldsArray.ToList();
      foreach (CesFieldConfig cesField in cesFieldsArray) {
        // SingleOrDefault throws if two content platform fields share the same Aldevel field name.
        FieldConfig sitecoreField = sitecoreFieldsArray.SingleOrDefault(f => f.AldevelFieldName == cesField.FieldName);
        if (sitecoreField != null) {
          if (ShouldUpdateField(cesField, sitecoreField)) {
            s_Logger.Warn("Field config mismatch for field '{0}' : CES|SITECORE type: {1}|{2}, MultiValues: {3}|{4}, Sort: {5}|{6}, Facet {7}|{8}, IncludeInResults: {9}|{10}, FreeText: {11}|{12}, DateFormat: {13}|{14} The field will be removed and recreated with the right type.",
              cesField.FieldName, cesField.FieldType, sitecoreField.FieldType, cesField.AllowFacetedSearchOnAFieldContainingMultipleValues, sitecoreField.IsMultiValue, cesField.AllowToSortQueryResultsByThisField, sitecoreField.IsSortable, cesField.AllowFacetedSearchOnThisField, sitecoreField.IsFacet, cesField.IncludeInResults, sitecoreField.IncludeInResults, cesField.IncludeForFreeTextQueries, sitecoreField.IncludeForFreeTextSearch, cesField.DateFormat, sitecoreField.DateFormat);
            p_CesFieldsToDelete.Add(cesField);
          } else {
            // sitecoreField is the same object that was copied into this list, so Remove finds it.
            p_CesFieldsToAdd.Remove(sitecoreField);
          }
        } else {
          p_CesFieldsToDelete.Add(cesField);
        }

      }
    }

    /// <summary>
    /// A difference in any one setting makes the field be deleted and recreated. Field types are
    /// compared by their numeric enum values, not by name, because the two enum types differ.
    /// </summary>
    private bool ShouldUpdateField(CesFieldConfig p_CesFieldConfig, FieldConfig p_SitecoreFieldConfig) {
      return (int)p_CesFieldConfig.FieldType != (int)p_SitecoreFieldConfig.FieldType
        || p_CesFieldConfig.AllowFacetedSearchOnThisField != p_SitecoreFieldConfig.IsFacet
        || p_CesFieldConfig.AllowFacetedSearchOnAFieldContainingMultipleValues != p_SitecoreFieldConfig.IsMultiValue
        || p_CesFieldConfig.AllowToSortQueryResultsByThisField != p_SitecoreFieldConfig.IsSortable
        || p_CesFieldConfig.IncludeInResults != p_SitecoreFieldConfig.IncludeInResults
        || p_CesFieldConfig.IncludeForFreeTextQueries != p_SitecoreFieldConfig.IncludeForFreeTextSearch
        || !StringUtilities.NullwiseEquals(p_CesFieldConfig.DateFormat, p_SitecoreFieldConfig.DateFormat);
    }

    private void DeleteFields(List<CesFieldConfig> p_FieldsToDelete, string p_FieldSetName) {
      if (p_FieldsToDelete.Any()) {
        s_Logger.Info("Deleting {0} fields.", p_FieldsToDelete.Count);
        m_AdminServiceClient.RemoveFieldsFromFieldsSet(p_FieldSetName, p_FieldsToDelete.Select(field => field.FieldName).ToList());
        // The timestamp is written only when something was deleted; adding fields alone leaves it
        // unchanged.
        m_IndexDatabaseProperties.SetDateValue("lastFieldsUpdateDate", DateTime.UtcNow);
      }
    }

    private void CreateFields(IList<FieldConfig> p_FieldsToCreate, string p_FieldSetName) {
      if (p_FieldsToCreate.Any()) {
        s_Logger.Info("Creating {0} fields.", p_FieldsToCreate.Count);
        IEnumerable<CesFieldConfig> cesFieldsToCreate = m_FieldConfigConverter.ConvertToIndexFieldConfigList(p_FieldSetName, p_FieldsToCreate);
        CreateFieldsWithErrorHandling(cesFieldsToCreate.ToList());
      }
      s_Logger.TraceExiting("CreateFields");
    }

    /// <summary>
    /// Any exception from an add, not only an oversized request, shrinks the batch to three
    /// quarters and retries. With a batch size of 100, the sizes step 100, 75, 56, 42 and so on
    /// down to 1. Because (int)0.75 is 0, a failure at size 1 rethrows. Batches that were sent
    /// before the failure have already left the list, so a retry resends only what remains.
    /// </summary>
    private void CreateFieldsWithErrorHandling(List<CesFieldConfig> p_FieldConfigs) {
      s_Logger.TraceEntering("CreateFieldsWithErrorHandling");
      while (p_FieldConfigs.Any()) {
        try {
          CreateFields(p_FieldConfigs);
        } catch (Exception) {
          const double MaxList = 3;
          const double Divider = 4;
          // The doubles keep 3/4 from being integer division, which would be 0; the cast then
          // truncates the result.
          int fieldsBatchSize = (int)(m_FieldsBatchSize * (MaxList / Divider));
          if (fieldsBatchSize == 0) {
            throw;
          }

          s_Logger.Info("Tried creating {0} fields, but request was too large. Now trying with batch size of {1} fields. Consider lowering the value of the FieldsBatchSize setting.", m_FieldsBatchSize, fieldsBatchSize);
          m_FieldsBatchSize = fieldsBatchSize;
        }
      }
      s_Logger.TraceExiting("CreateFieldsWithErrorHandling");
    }

    private void CreateFields(List<CesFieldConfig> p_FieldConfigs) {
      // Capped at the remaining count so Take and RemoveRange never run past the list. For
      // example, 250 fields with a batch size of 100 go out as 100, 100 and 50.
      int fieldsBatchSize = GetFieldsBatchSize(p_FieldConfigs.Count);
      while (p_FieldConfigs.Any()) {
        List<CesFieldConfig> fieldsSubSet = p_FieldConfigs.Take(fieldsBatchSize).ToList();
        s_Logger.Info($"Adding {fieldsBatchSize} to the field set.");
        m_AdminServiceClient.AddFields(fieldsSubSet);

        // Removal comes only after AddFields returns, so a batch that failed stays at the front of
        // the list for the retry in CreateFieldsWithErrorHandling.
        p_FieldConfigs.RemoveRange(0, fieldsBatchSize);
        fieldsBatchSize = GetFieldsBatchSize(p_FieldConfigs.Count);
      }
    }

    private void EnsureFieldSetExists(string p_FieldSetName) {
      s_Logger.TraceEntering("EnsureFieldSetExists");
      // Field sets are matched by exact, case-sensitive name, and a new set gets that name for
      // both of the arguments passed.
      bool fieldSetExists = m_AdminServiceClient.GetFieldSets().Any(fieldset => fieldset.Name == p_FieldSetName);
      if (!fieldSetExists) {
        s_Logger.Info("Creating field set '{0}'.", p_FieldSetName);
        m_AdminServiceClient.AddFieldSet(p_FieldSetName, p_FieldSetName);
      }
      s_Logger.TraceExiting("EnsureFieldSetExists");
    }

    /// <summary>
    /// Returns the smaller of the remaining count and the current batch size.
    /// </summary>
    private int GetFieldsBatchSize(int p_CurrentFieldsCount) {
      if (p_CurrentFieldsCount >= m_FieldsBatchSize) {
        return m_FieldsBatchSize;
      }
      return p_CurrentFieldsCount;
    }

    /// <summary>
    /// A field is made a facet if any foreign key uses it as its key or value field. This never
    /// clears a facet flag that was already set, and it changes the config objects in place.
    /// </summary>
    private void ConfigureFieldsForForeignKeys(IList<FieldConfig> p_FieldConfigs, ForeignKeysConfiguration p_ForeignKeysConfiguration) {
      foreach (FieldConfig fieldConfig in p_FieldConfigs) {
        fieldConfig.IsFacet = fieldConfig.IsFacet || IsForeingKeyUsingField(p_ForeignKeysConfiguration, fieldConfig.SitecoreFieldName);
      }
    }

    private bool IsForeingKeyUsingField(ForeignKeysConfiguration p_ForeignKey, string p_FieldName) {
      // Matches on the content platform field name, not the Aldevel name, with an ordinal,
      // case-sensitive comparison.
      return p_ForeignKey.ForeignKeys.Any(foreignKey => foreignKey.KeyInfo.FieldName.Equals(p_FieldName) ||
                                                        foreignKey.ValueInfo.FieldName.Equals(p_FieldName));
    }
  }
}
