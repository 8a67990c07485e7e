/*
 * Keeps the cloud organization's field definitions in line with the complete field configs of an
 * index, and pushes field additions, updates and deletions through the platform client in batches.
 * UpdateFields matches each config against a cached snapshot of organization fields and sorts it
 * into fields to add, update, recreate, map or unmap. It sends the updates and additions itself
 * and returns the fields to delete or recreate to the caller. Every batched call runs through one
 * retry loop that reacts to specific HTTP error codes. That loop may shrink the shared batch size
 * for the rest of the instance's life. An unused-field count is stored in the index database
 * properties along the way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.CloudPlatformClient.Cache;
using Aldevel.CloudPlatformClient.Conversion;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.FieldManagement;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;

namespace Aldevel.CloudPlatformClient.FieldsManagement
{
  public class CloudPlatformFieldsHandler : ICloudPlatformFieldsHandler
  {

    #region Static readonly members

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Matches names that start with "f", then at least one lowercase letter or digit, then at
    /// least three digits, anchored only at the start: "fabc123" and "fabc123xyz" match, "fabc12"
    /// does not.
    /// </summary>
    private static readonly Regex s_DecoratedFieldRegex = new Regex("^f([a-z0-9]+)(\\d{3,})", RegexOptions.Compiled);

    /// <summary>
    /// The constructor registers this code with the message below, and AddFields and UpdateFields
    /// check it with the critical exception handler before doing any work.
    /// </summary>
    private const string TOO_MANY_FIELDS_ERROR_CODE = "TOO_MANY_FIELDS";

    private const string TOO_MANY_FIELDS_ERROR_MESSAGE = "Indexing operations are disabled as the maximum number of fields has been reached. "
                                                       + "Reduce their number or increase your limit, and then use Synchronize Configuration to re-enable indexing.";

    #endregion

    #region Private readonly members

    private readonly ICloudPlatformClient m_CloudPlatformClient;
    private readonly IFieldsHandlerUtility m_FieldsHandlerUtility;
    private readonly ICloudFieldConfigConverter m_FieldConfigConverter;
    private readonly IIndexDatabaseProperties m_IndexDatabaseProperties;
    private readonly IResourceCacheFactory m_ResourceCacheFactory;
    private readonly ICriticalExceptionHandler m_CriticalExceptionHandler;
    private readonly IFieldConfigMerger m_FieldMerger;
    #endregion

    /// <summary>
    /// Not readonly: HandleBatchTooLargeException lowers it, and the lower value stays for every
    /// later call on this instance.
    /// </summary>
    private int m_FieldsBatchSize;

    #region Publicly exposed properties

    /// <summary>
    /// The same properties object that receives "lastFieldsUpdateDate" and "unusedFieldCount" from
    /// this class.
    /// </summary>
    public IIndexDatabaseProperties IndexDatabaseProperties
    {
      get
      {
        return m_IndexDatabaseProperties;
      }
    }

    #endregion Publicly exposed properties

    #region Constructors

    /// <summary>
    /// Uses a new resource cache factory, the shared critical exception handler instance and a new
    /// merger as defaults.
    /// </summary>
    public CloudPlatformFieldsHandler(IFieldsHandlerUtility p_FieldHandlerUtility, ICloudFieldConfigConverter p_FieldConfigConverter,
     IIndexDatabaseProperties p_IndexDatabaseProperties, ICloudPlatformClient p_CloudPlatformClient, int p_FieldsBatchSize)
    : this(p_FieldHandlerUtility, p_FieldConfigConverter, p_IndexDatabaseProperties, p_CloudPlatformClient,
              new ResourceCacheFactory(), CriticalExceptionHandler.Instance, new FieldConfigMerger(), p_FieldsBatchSize)
    {
    }

    /// <summary>
    /// Receives every collaborator, so the defaults above can be replaced; each one except the
    /// batch size must be non-null.
    /// </summary>
    internal CloudPlatformFieldsHandler(IFieldsHandlerUtility p_FieldHandlerUtility, ICloudFieldConfigConverter p_FieldConfigConverter,
     IIndexDatabaseProperties p_IndexDatabaseProperties, ICloudPlatformClient p_CloudPlatformClient,
    IResourceCacheFactory p_ResourceCacheFactory, ICriticalExceptionHandler p_CriticalExceptionHandler,
    IFieldConfigMerger p_FieldMerger, int p_FieldsBatchSize)
    {
      s_Logger.TraceEntering("CloudPlatformFieldsHandler");
      Precondition.NotNull(p_FieldHandlerUtility, () => p_FieldHandlerUtility);
      Precondition.NotNull(p_FieldConfigConverter, () => p_FieldConfigConverter);
      Precondition.NotNull(p_IndexDatabaseProperties, () => p_IndexDatabaseProperties);
      Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
      Precondition.NotNull(p_ResourceCacheFactory, () => p_ResourceCacheFactory);
      Precondition.NotNull(p_CriticalExceptionHandler, () => p_CriticalExceptionHandler);
      Precondition.NotNull(p_FieldMerger, () => p_FieldMerger);

      m_FieldsHandlerUtility = p_FieldHandlerUtility;
      m_FieldConfigConverter = p_FieldConfigConverter;
      m_CloudPlatformClient = p_CloudPlatformClient;
      m_IndexDatabaseProperties = p_IndexDatabaseProperties;
      m_ResourceCacheFactory = p_ResourceCacheFactory;
      m_CriticalExceptionHandler = p_CriticalExceptionHandler;
      m_FieldMerger = p_FieldMerger;
      m_FieldsBatchSize = p_FieldsBatchSize;

      m_CriticalExceptionHandler.RegisterErrorMessage(TOO_MANY_FIELDS_ERROR_CODE, TOO_MANY_FIELDS_ERROR_MESSAGE);
      s_Logger.TraceExiting("CloudPlatformFieldsHandler");
    }

    #endregion Constructors

    #region Publicly exposed methods

    /// <summary>
    /// The delay check runs even for an empty list; the list is copied with ToList because the
    /// batch loop removes entries from the list it is given.
    /// </summary>
    public void AddFields(IList<CloudFieldConfig> p_FieldsToAdd)
    {
      Precondition.NotNull(p_FieldsToAdd, () => p_FieldsToAdd);

      m_CriticalExceptionHandler.ValidateDelay(TOO_MANY_FIELDS_ERROR_CODE);

      if (p_FieldsToAdd.Any())
      {
        s_Logger.Info("Creating {0} fields.", p_FieldsToAdd.Count);
        AddFieldsInBatch(p_FieldsToAdd.ToList());
      }
    }

    /// <summary>
    /// Deletes non-system, unmapped fields whose names match the decorated pattern, and stores the
    /// shrinking remaining count after each batch.
    /// </summary>
    public void CleanUpUnusedFields()
    {
      s_Logger.TraceEntering("CleanUpUnusedFields");

      var unusedFields = GetUnusedFields();

      if (unusedFields.Count > 0)
      {
        s_Logger.Info("{0} unused fields found in the organization. They will be deleted.", unusedFields.Count);

        DeleteFieldsInBatch(unusedFields, true);

        // The batch loop drains this same list in place, so it is empty when every batch went
        // through; if a handler swapped in a filtered copy, the original keeps its entries and the
        // message is skipped.
        if (unusedFields.Count == 0)
        {
          s_Logger.Info("All unused fields deleted.");
        }
      }

      s_Logger.TraceExiting("CleanUpUnusedFields");
    }


    /// <summary>
    /// Unlike CleanUpUnusedFields, this path passes false, so the stored unused-field count is left
    /// untouched.
    /// </summary>
    public void DeleteFields(IList<CloudFieldConfig> p_FieldsToDelete)
    {
      Precondition.NotNull(p_FieldsToDelete, () => p_FieldsToDelete);

      if (p_FieldsToDelete.Any())
      {
        s_Logger.Info("Deleting {0} fields.", p_FieldsToDelete.Count);

        DeleteFieldsInBatch(p_FieldsToDelete.ToList(), false);
      }
    }

    /// <summary>
    /// Also stores the count in the index database properties as a side effect of GetUnusedFields.
    /// </summary>
    public int GetUnusedFieldsCount()
    {
      return GetUnusedFields().Count;
    }

    /// <summary>
    /// Calls GetCompleteFieldConfigs only for its side effects; the returned configs are discarded.
    /// </summary>
    public void InitializeFieldsCache(string p_IndexName)
    {
      Precondition.NotEmpty(p_IndexName, () => p_IndexName);

      m_FieldsHandlerUtility.GetCompleteFieldConfigs(p_IndexName);
    }

    /// <summary>
    /// Reads the index's configs and the organization's fields, applies updates and additions right
    /// away, and returns deletions, recreations and mapping changes for the caller to apply.
    /// </summary>
    public FieldsUpdateResults UpdateFields(string p_SourceName, string p_IndexName, string p_HashedSourceName)
    {
      s_Logger.TraceEntering("UpdateFields");

      Precondition.NotEmpty(p_SourceName, () => p_SourceName);
      Precondition.NotEmpty(p_IndexName, () => p_IndexName);
      Precondition.NotEmpty(p_HashedSourceName, () => p_HashedSourceName);

      m_CriticalExceptionHandler.ValidateDelay(TOO_MANY_FIELDS_ERROR_CODE);

      IList<FieldConfig> completeSitecoreFieldConfigs = m_FieldsHandlerUtility.GetCompleteFieldConfigs(p_IndexName).ToList();

      IList<CloudFieldConfig> allFields = GetAllFields().ToList();
      // Keyed by exact field name; ToDictionary throws if the organization snapshot holds two
      // fields with the same name.
      Dictionary<string, CloudFieldConfig> allFieldsDict = allFields.ToDictionary(field => field.Name, field => field);

      // Candidates are non-system fields from a source with this name (case-insensitive) whose
      // name matches no config's AldevelFieldName (exact match). They are picked before
      // ValidateFields changes any field objects.
      IEnumerable<CloudFieldConfig> fieldsToDelete = allFields
        .Where(field => field.Sources.Any(source => source.Name.EqualsIgnoreCase(p_SourceName)))
        .Where(field => !field.System && !completeSitecoreFieldConfigs.Any(sitecoreField => sitecoreField.AldevelFieldName == field.Name))
        .ToList();

      FieldsUpdateTransaction fieldsUpdateTransaction = ValidateFields(p_SourceName, completeSitecoreFieldConfigs, allFieldsDict);

      if (fieldsUpdateTransaction.FieldsToUpdate.Any())
      {
        s_Logger.Info("Updating {0} fields.", fieldsUpdateTransaction.FieldsToUpdate.Count);
        // FieldsToUpdate holds the organization field objects that ValidateFields already merged
        // in place, so the merged values are what get sent.
        UpdateFieldsInBatch(fieldsUpdateTransaction.FieldsToUpdate);
      }

      if (fieldsUpdateTransaction.FieldsToAdd.Any())
      {
        s_Logger.Info("Creating {0} fields.", fieldsUpdateTransaction.FieldsToAdd.Count);
        AddFieldsInBatch(fieldsUpdateTransaction.FieldsToAdd);
      }

      if (fieldsToDelete.Any())
      {
        // Decides per field whether to delete it or only unmap it, and appends the unmapped ones
        // to the transaction's FieldsToUnmap list, which becomes MappingsToRemove below.
        fieldsToDelete = GenerateListOfFieldsToDelete(fieldsToDelete, p_SourceName, p_HashedSourceName, fieldsUpdateTransaction.FieldsToUnmap);
      }

      FieldsUpdateResults updateResult = new FieldsUpdateResults
                                           {
                                             FieldsToDelete = fieldsToDelete.ToList(),
                                             FieldsToRecreate = fieldsUpdateTransaction.FieldsToRecreate
                                           };

      updateResult.SetMappings(fieldsUpdateTransaction.FieldsToMap);
      updateResult.MappingsToRemove = fieldsUpdateTransaction.FieldsToUnmap;

      // Uses the snapshot read at the start, so fields added in this call are not counted; this
      // also rewrites the stored unused-field count.
      ValidateOrganizationUnusedFields(allFields);

      IndexDatabaseProperties.SetDateValue("lastFieldsUpdateDate", DateTime.UtcNow);

      s_Logger.TraceExiting("UpdateFields");
      return updateResult;
    }

    #endregion Publicly exposed methods

    #region Private helpers

    /// <summary>
    /// For each config, a field missing from the organization is added. An existing non-system
    /// field whose merge result differs is updated when its type is the same. With a changed type,
    /// it is recreated when only this source maps it, or unmapped when any mapping names another
    /// source. An unmapped config is the only kind left out of FieldsToMap. System fields are never
    /// changed but are still mapped.
    /// </summary>
    private FieldsUpdateTransaction ValidateFields(string p_SourceName, IList<FieldConfig> p_SitecoreFields, Dictionary<string, CloudFieldConfig> p_IndexFields)
    {
      FieldsUpdateTransaction transaction = new FieldsUpdateTransaction();

      foreach (FieldConfig sitecoreField in p_SitecoreFields)
      {
        CloudFieldConfig sitecoreCloudField = m_FieldConfigConverter.ConvertToIndexFieldConfig(sitecoreField);

        CloudFieldConfig indexField;
        bool shouldBeMapped = true;
        if (p_IndexFields.TryGetValue(sitecoreField.AldevelFieldName, out indexField))
        {
          // The type test below compares against the converted config, not the merge result.
          CloudFieldConfig mergedCloudFieldConfiguration = m_FieldMerger.NonDestructiveMerge(sitecoreCloudField, indexField);

          if (!indexField.System && !mergedCloudFieldConfiguration.IsEqualTo(indexField))
          {
            var diff = indexField.GetDifference(mergedCloudFieldConfiguration);
            s_Logger.Info("Field config mismatch for field '{0}': ALDEVEL|SITECORE {1}. The field will be updated.", indexField.Name, diff);

            if (indexField.Type != sitecoreCloudField.Type)
            {
              // Example: a field mapped by sources "A" and "B" changes type while syncing "A";
              // because "B" also maps it, it stays as is and "A" loses its mapping.
              if (indexField.Mappings.Any(mapping => !mapping.SourceName.EqualsIgnoreCase(p_SourceName)))
              {
                s_Logger.Warn($"Detected a type change for the field \"{indexField.Name}\", but other mappings have been detected. Its type will not be changed and the field will not be usable for this source \"{p_SourceName}\".");
                transaction.FieldsToUnmap.Add(indexField);
                shouldBeMapped = false;
              }
              else
              {
                transaction.FieldsToRecreate.Add(indexField);
              }
            }
            else
            {
              transaction.FieldsToUpdate.Add(indexField);
            }

            // Mutates the object held in the organization snapshot, after it was already placed in
            // one of the transaction lists.
            indexField.MergeWith(mergedCloudFieldConfiguration);

            indexField.Validate();
          }
        }
        else
        {
          transaction.FieldsToAdd.Add(sitecoreCloudField);
        }

        if (shouldBeMapped)
        {
          transaction.FieldsToMap.Add(sitecoreCloudField);
        }
      }
      return transaction;
    }

    /// <summary>
    /// Reads through a resource cache obtained from the factory for the client, unlike
    /// HandleFieldAlreadyExistsException, which queries the client directly.
    /// </summary>
    private IEnumerable<CloudFieldConfig> GetAllFields()
    {
      return m_ResourceCacheFactory.GetResourceCache(m_CloudPlatformClient).GetFields();
    }

    private List<CloudFieldConfig> GetUnusedFields()
    {
      IEnumerable<CloudFieldConfig> organizationFields = GetAllFields();

      return GetUnusedFields(organizationFields);
    }

    /// <summary>
    /// A field counts as unused when it is not a system field, has no mappings and its name matches
    /// the decorated pattern; the count is stored each time.
    /// </summary>
    private List<CloudFieldConfig> GetUnusedFields(IEnumerable<CloudFieldConfig> p_OrganizationFields)
    {
      List<CloudFieldConfig> unusedFields = p_OrganizationFields.
        Where(field => !field.System && !field.Mappings.Any() && IsFieldDecorated(field.Name)).
        ToList();

      UpdateUnusedFieldsCount(unusedFields.Count);

      return unusedFields;
    }

    private void UpdateUnusedFieldsCount(int p_UnusedFieldCount)
    {
      IndexDatabaseProperties.SetIntValue("unusedFieldCount", p_UnusedFieldCount);
    }

    private void ValidateOrganizationUnusedFields(IEnumerable<CloudFieldConfig> p_OrganizationFields)
    {
      IList<CloudFieldConfig> unusedFields = GetUnusedFields(p_OrganizationFields);

      if (unusedFields.Any())
      {
        s_Logger.Warn("Your organization contains {0} fields that are not used by any source. "
                     + "Use the Clean up Unused Resources control panel menu to delete these fields and improve your organization performance.", unusedFields.Count);
      }
    }

    /// <summary>
    /// A field whose name does not start with "f" and end with the hashed source name is only
    /// unmapped. A decorated field is deleted when it has no mappings or its single mapping is this
    /// source. Otherwise it is only unmapped. Example: with hash "abc123", "ftitleabc123" mapped
    /// only to this source is deleted, while "title" is unmapped.
    /// </summary>
    private List<CloudFieldConfig> GenerateListOfFieldsToDelete(IEnumerable<CloudFieldConfig> p_FieldConfigs,
      string p_SourceName, string p_HashedSourceName, List<CloudFieldConfig> p_FieldsToUnmap)
    {
      List<CloudFieldConfig> fieldsToDelete = new List<CloudFieldConfig>();

      foreach (CloudFieldConfig fieldConfig in p_FieldConfigs)
      {
        if (FieldIsUsedByNonSitecoreSources(fieldConfig, p_HashedSourceName))
        {
          p_FieldsToUnmap.Add(fieldConfig);
        }
        else if (!fieldConfig.Mappings.Any() || IsFieldOnlyMappedToSource(fieldConfig, p_SourceName))
        {
          fieldsToDelete.Add(fieldConfig);
        }
        else // if we don't have to remove the whole field, then we still have to remove the mapping
        {
          p_FieldsToUnmap.Add(fieldConfig);
        }
      }

      return fieldsToDelete;
    }

    private void AddFieldsInBatch(List<CloudFieldConfig> p_FieldConfigs)
    {
      // The add and update wrappers ignore the remaining-list argument; only the delete wrapper
      // uses it.
      BatchOperationWithErrorHandling(p_FieldConfigs, (p_BatchFieldConfigs, p_RemainingFieldConfigs) => { m_CloudPlatformClient.AddFields(p_BatchFieldConfigs); });
    }

    private void UpdateFieldsInBatch(List<CloudFieldConfig> p_FieldConfigs)
    {
      BatchOperationWithErrorHandling(p_FieldConfigs, (p_BatchFieldConfigs, p_RemainingFieldConfigs) => { m_CloudPlatformClient.UpdateFields(p_BatchFieldConfigs); });
    }

    private void DeleteFieldsInBatch(List<CloudFieldConfig> p_FieldConfigs, bool p_UpdateUnusedFieldsCount)
    {
      BatchOperationWithErrorHandling(p_FieldConfigs, (p_BatchFieldConfigs, p_RemainingFieldConfigs) =>
        {
          m_CloudPlatformClient.DeleteFields(p_BatchFieldConfigs.Select(field => field.Name));

          if (p_UpdateUnusedFieldsCount)
          {
            // Entries are removed only after the operation, so the list still holds this batch:
            // with 250 fields and size 100, the stored counts are 150, 50, 0.
            UpdateUnusedFieldsCount(p_RemainingFieldConfigs.Count - p_BatchFieldConfigs.Count());
          }
        });
    }

    /// <summary>
    /// Keeps retrying until the list is empty. A batch that is too large shrinks the batch size and
    /// is retried. An "already exists" error swaps in a filtered copy of the list. Too many fields
    /// clears the list and passes the error on. Any other HTTP error, or a failed shrink, is
    /// rethrown.
    /// </summary>
    private void BatchOperationWithErrorHandling(List<CloudFieldConfig> p_FieldConfigs, Action<IEnumerable<CloudFieldConfig>, List<CloudFieldConfig>> p_Operation)
    {
      s_Logger.TraceEntering("BatchOperationWithErrorHandling");
      while (p_FieldConfigs.Any())
      {
        try
        {
          BatchOperation(p_FieldConfigs, p_Operation);
        }
        catch (HttpClientException ex)
        {
          if (IsBatchTooLargeException(ex))
          {
            if (!HandleBatchTooLargeException(ex))
            {
              throw;
            }
          }
          else if (IsFieldAlreadyExistsException(ex))
          {
            // Only the local reference changes, so the caller's list keeps its entries from this
            // point on.
            p_FieldConfigs = HandleFieldAlreadyExistsException(ex, p_FieldConfigs);
          }
          else if (IsTooManyFieldsInOrganizationException(ex))
          {
            HandleTooManyFieldsInOrganizationException(ex, p_FieldConfigs);
          }
          else
          {
            throw;
          }
        }
      }
      s_Logger.TraceExiting("BatchOperationWithErrorHandling");
    }

    /// <summary>
    /// Takes the first min(batch size, remaining) entries and removes them only after the operation
    /// returns, so a failing batch stays at the head for the retry; 250 fields at size 100 go as
    /// 100, 100, 50.
    /// </summary>
    private void BatchOperation(List<CloudFieldConfig> p_FieldConfigs, Action<IEnumerable<CloudFieldConfig>, List<CloudFieldConfig>> p_Operation)
    {
      while (p_FieldConfigs.Any())
      {
        int batchSize = GetBatchSize(p_FieldConfigs.Count);
        IEnumerable<CloudFieldConfig> batch = p_FieldConfigs.Take(batchSize);
        p_Operation(batch, p_FieldConfigs);
        p_FieldConfigs.RemoveRange(0, batchSize);
      }
    }

    /// <summary>
    /// Shrinks to three quarters with integer division, for example 4, 3, 2, 1. When the result
    /// would be 0, it gives up and the caller rethrows.
    /// </summary>
    private bool HandleBatchTooLargeException(HttpClientException p_Exception)
    {
      bool shouldRetry = true;
      int newFieldsBatchSize = m_FieldsBatchSize * 3 / 4;
      if (newFieldsBatchSize == 0)
      {
        shouldRetry = false;
      }
      else
      {
        s_Logger.Info($"Tried field operation with {m_FieldsBatchSize} fields, but request was too large. Now trying with batch size of {newFieldsBatchSize} fields. Consider lowering the value of the FieldsBatchSize setting.", p_Exception);
        m_FieldsBatchSize = newFieldsBatchSize;
      }

      return shouldRetry;
    }

    /// <summary>
    /// Keeps only fields that the live organization does not already have; if none were filtered
    /// out, it rethrows so the same list is not retried forever.
    /// </summary>
    private List<CloudFieldConfig> HandleFieldAlreadyExistsException(HttpClientException p_Exception, List<CloudFieldConfig> p_FieldConfigs)
    {
      s_Logger.Debug("At least one field already exists on add field operation. Will retry with an updated list of fields to add.", p_Exception);
      List<CloudFieldConfig> filteredFields = new List<CloudFieldConfig>();
      HashSet<string> organizationFields = new HashSet<string>(m_CloudPlatformClient.GetFields().Select(field => field.Name));
      foreach (CloudFieldConfig fieldConfig in p_FieldConfigs)
      {
        if (!organizationFields.Contains(fieldConfig.Name))
        {
          filteredFields.Add(fieldConfig);
        }
      }

      if (filteredFields.Count == p_FieldConfigs.Count)
      {
        throw p_Exception;
      }

      return filteredFields;
    }

    /// <summary>
    /// Clearing the list ends the outer loop, so fields not yet sent are dropped.
    /// </summary>
    private void HandleTooManyFieldsInOrganizationException(HttpClientException p_Exception, List<CloudFieldConfig> p_FieldConfigs)
    {
      p_FieldConfigs.Clear();
      m_CriticalExceptionHandler.HandleException(p_Exception, TOO_MANY_FIELDS_ERROR_MESSAGE);
    }

    /// <summary>
    /// True whenever the name lacks both the "f" prefix and the hashed-source suffix; these fields
    /// are never deleted, only unmapped.
    /// </summary>
    private bool FieldIsUsedByNonSitecoreSources(CloudFieldConfig p_FieldConfig, string p_HashedSourceName)
    {
      return !FieldIsDecorated(p_FieldConfig.Name, p_HashedSourceName);
    }

    private bool IsFieldDecorated(string p_FieldName)
    {
      return s_DecoratedFieldRegex.IsMatch(p_FieldName);
    }

    /// <summary>
    /// Looser than the regex check: it tests only the "f" prefix and this source's hashed suffix.
    /// </summary>
    private bool FieldIsDecorated(string p_FieldName, string p_HashedSourceName)
    {
      return p_FieldName.StartsWith("f") && p_FieldName.EndsWith(p_HashedSourceName);
    }


    /// <summary>
    /// Requires exactly one mapping, and its source name must match without regard to case.
    /// </summary>
    private bool IsFieldOnlyMappedToSource(CloudFieldConfig p_Field, string p_SourceName)
    {
      return p_Field.Mappings.Count() == 1 && p_Field.Mappings.First().SourceName.EqualsIgnoreCase(p_SourceName);
    }

    private int GetBatchSize(int p_FieldCount)
    {
      return p_FieldCount >= m_FieldsBatchSize ? m_FieldsBatchSize : p_FieldCount;
    }

    /// <summary>
    /// The body of a 412 response is read only after the status matches, because &amp;&amp;
    /// short-circuits.
    /// </summary>
    private bool IsBatchTooLargeException(HttpClientException p_Exception)
    {
      HttpStatusCode httpErrorType = p_Exception.GetHttpStatusCode();

      // Even if the error is the same, this is coming from Jetty and SOLR, not from the CPLAT.
      // Therefore it does not have any body, and we cannot check the error code.
      bool isBatchTooLargeException = httpErrorType == HttpStatusCode.RequestUriTooLong;

      // Detects when CPLAT cannot store the information for the specified fields.
      isBatchTooLargeException |= httpErrorType == HttpStatusCode.PreconditionFailed && p_Exception.GetResponseBodyObject().ErrorCode == "FIELD_BATCH_TOO_LARGE";

      return isBatchTooLargeException;
    }

    private bool IsFieldAlreadyExistsException(HttpClientException p_Exception)
    {
      // Relies on the response body carrying an error code; the other checks follow the same
      // pattern.
      return p_Exception.GetResponseBodyObject().ErrorCode == "FIELD_ALREADY_EXISTS";
    }

    private bool IsTooManyFieldsInOrganizationException(HttpClientException p_Exception)
    {
      return p_Exception.GetResponseBodyObject().ErrorCode == "TOO_MANY_FIELDS_IN_ORGANIZATION";
    }

    #endregion Private helpers
  }
}
