/*
 * Keeps the index configuration's list of included fields, turning field names into records that
 * carry name, display name and a braced GUID string. Each name is looked up across the databases
 * that the database fetcher returns. A requested name that matches nothing fails the call with a
 * BadRequest API error, and this happens before the file is written. An update merges added and
 * removed names into the currently stored list, while a set replaces the list outright. Both write
 * name and GUID pairs back to the file and return the resulting records.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.Configuration;
using Aldevel.SearchProvider.Configuration.PathBuilders;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.Service.Api.Framework.Exceptions;
using Aldevel.Service.Api.IndexServiceBase.Configuration;

namespace Aldevel.Service.Api.IndexServiceBase.Fields
{
  internal class FieldServiceUpdater : IFieldServiceUpdater
  {
    private readonly IFieldQueryHelper m_FieldQueryHelper;
    private readonly IConfigurationFileHandler<IncludeFieldsConfigurationValues> m_IncludeFieldsConfigurationValuesXmlHandler;
    private readonly IDatabaseFetcher m_DatabaseFetcher;
    /// <summary>
    /// This one comparer is used by every Distinct and Except call, so a field found through
    /// several names or in several databases collapses to a single record.
    /// </summary>
    private readonly IEqualityComparer<IncludeFieldValueBaseModel> m_IncludeFieldValueGuidEqualityComparer;
    private readonly IFieldServiceFetcher m_FieldServiceFetcher;

    /// <summary>
    /// The parameterless constructor wires concrete implementations, and the configuration handler
    /// reads and writes the file at the path from BuildIncludeFieldsPath.
    /// </summary>
    public FieldServiceUpdater() : this(new FieldQueryHelper(), new DatabaseFetcher(), new ConfigurationFileHandler<IncludeFieldsConfigurationValues>(new ConfigurationFilePathBuilder().BuildIncludeFieldsPath(), 
      new IncludeFieldsConfigurationValuesXmlHandler()), new FieldServiceFetcher())
    {
    }

    public FieldServiceUpdater(IFieldQueryHelper p_FieldQueryHelper,
        IDatabaseFetcher p_DatabaseFetcher,
        IConfigurationFileHandler<IncludeFieldsConfigurationValues> p_IncludeFieldsConfigurationValuesXmlHandler, 
        IFieldServiceFetcher p_FieldServiceFetcher)
    {
      Precondition.NotNull(() => p_FieldQueryHelper);
      Precondition.NotNull(() => p_DatabaseFetcher);
      Precondition.NotNull(() => p_IncludeFieldsConfigurationValuesXmlHandler);
      Precondition.NotNull(() => p_FieldServiceFetcher);

      m_FieldQueryHelper = p_FieldQueryHelper;
      m_DatabaseFetcher = p_DatabaseFetcher;
      m_IncludeFieldsConfigurationValuesXmlHandler = p_IncludeFieldsConfigurationValuesXmlHandler;
      m_FieldServiceFetcher = p_FieldServiceFetcher;

      // The comparer is built here rather than passed in, so callers of the injecting constructor
      // cannot replace it.
      m_IncludeFieldValueGuidEqualityComparer = new IncludeFieldValueGuidEqualityComparer();
    }

    /// <summary>
    /// Example: stored {A, B}, added {C}, removed {B} gives {A, C}, sorted by GUID string. An
    /// unknown name in either list throws before the file is changed.
    /// </summary>
    public IList<IncludeFieldValueBaseModel> UpdateIncludeFieldsByName(IEnumerable<string> p_AddedIncludeFieldsNames, IEnumerable<string> p_RemovedIncludeFieldsNames)
    {
      Precondition.NotNull(() => p_AddedIncludeFieldsNames);
      Precondition.NotNull(() => p_RemovedIncludeFieldsNames);

      // The databases are fetched once and reused for the current, added and removed lookups.
      IEnumerable<IDatabaseWrapper> databases = m_DatabaseFetcher.GetDatabaseAssociatedWithAldevelIndexes();
      // Reading the current values may fall back to template-derived fields when the stored list
      // resolves to nothing.
      IList<IncludeFieldValueBaseModel> currentIncludeFieldValues = GetCurrentIncludeFieldValues(databases);
      IList<IncludeFieldValueBaseModel> addedFieldValues = p_AddedIncludeFieldsNames
        .SelectMany(fieldName => GetIncludeFieldsForFieldName(fieldName, databases))
        .Distinct(m_IncludeFieldValueGuidEqualityComparer)
        .ToList();
      IList<IncludeFieldValueBaseModel> removedFieldValues = p_RemovedIncludeFieldsNames.SelectMany(fieldName => GetIncludeFieldsForFieldName(fieldName, databases)).Distinct(m_IncludeFieldValueGuidEqualityComparer).ToList();

      // Removals are applied before additions, so a field named in both lists stays included.
      IList<IncludeFieldValueBaseModel> newIncludeFieldValues = CreateIncludeFieldValues(currentIncludeFieldValues, addedFieldValues, removedFieldValues);

      // This writes Name here, as SetIncludeFieldsByName does into the same
      // setting.
      m_IncludeFieldsConfigurationValuesXmlHandler.UpdateConfigurationFile(new IncludeFieldsConfigurationValues { IncludedFields = newIncludeFieldValues.Select(field => new IncludeFieldConfigurationValue { Name = field.Name, Guid = field.Guid }).ToList() });

      return newIncludeFieldValues;
    }

    /// <summary>
    /// The stored list is not read here. An empty input writes an empty list, which makes the next
    /// update start from the template fallback.
    /// </summary>
    public IList<IncludeFieldValueBaseModel> SetIncludeFieldsByName(IEnumerable<string> p_IncludedFieldsByName)
    {
      Precondition.NotNull(() => p_IncludedFieldsByName);

      IEnumerable<IDatabaseWrapper> databases = m_DatabaseFetcher.GetDatabaseAssociatedWithAldevelIndexes();
      IList<IncludeFieldValueBaseModel> newIncludeFieldValues = p_IncludedFieldsByName.SelectMany(fieldName => GetIncludeFieldsForFieldName(fieldName, databases)).Distinct(m_IncludeFieldValueGuidEqualityComparer)
        .ToList();

      m_IncludeFieldsConfigurationValuesXmlHandler.UpdateConfigurationFile(new IncludeFieldsConfigurationValues { IncludedFields = newIncludeFieldValues.Select(fieldValue => new IncludeFieldConfigurationValue { Name = fieldValue.Name, Guid = fieldValue.Guid }).ToList() });

      return newIncludeFieldValues;
    }

    /// <summary>
    /// Stored names go through the non-throwing lookup, so entries that no longer match any field
    /// drop out silently.
    /// </summary>
    private IList<IncludeFieldValueBaseModel> GetCurrentIncludeFieldValues(IEnumerable<IDatabaseWrapper> p_Databases)
    {
      IList<IncludeFieldValueBaseModel> includedFieldValues = 
        m_IncludeFieldsConfigurationValuesXmlHandler.ReadConfigurationFile().IncludedFields.Select(field => field.Name).SelectMany(fieldName => GetExistingFieldsForFieldName(fieldName, p_Databases)).Distinct(m_IncludeFieldValueGuidEqualityComparer).ToList();
      if (!includedFieldValues.Any())
      {
        // The fallback uses the throwing lookup, so a template field name that matches no item
        // fails the whole update.
        includedFieldValues = m_FieldServiceFetcher.GetTemplatesWithFields("", "", true).Templates
          .SelectMany(template => template.Fields)
          .Where(field => field.Included && !field.Mandatory)
          .Select(field => field.Name)
          .SelectMany(fieldName => GetIncludeFieldsForFieldName(fieldName, p_Databases))
          .Distinct(m_IncludeFieldValueGuidEqualityComparer).ToList();
      }

      return includedFieldValues;
    }

    private IList<IncludeFieldValueBaseModel> CreateIncludeFieldValues(IEnumerable<IncludeFieldValueBaseModel> p_CurrentIncludeFieldValues, IEnumerable<IncludeFieldValueBaseModel> p_AddedFieldValues, IEnumerable<IncludeFieldValueBaseModel> p_RemovedFieldValues)
    {
      // Union is called without the comparer, so the following Distinct removes duplicates under
      // the comparer's rule. Ordering by GUID string then gives a stable order in the written
      // file.
      return p_CurrentIncludeFieldValues
        .Except(p_RemovedFieldValues, m_IncludeFieldValueGuidEqualityComparer)
        .Union(p_AddedFieldValues)
        .Distinct(m_IncludeFieldValueGuidEqualityComparer).OrderBy(field => field.Guid).ToList();
    }

    private IEnumerable<IncludeFieldValueBaseModel> GetIncludeFieldsForFieldName(string p_FieldName, IEnumerable<IDatabaseWrapper> p_Databases)
    {
      // The query result is materialised once, so the emptiness check and the projection don't run
      // the query twice.
      List<IItem> fields = m_FieldQueryHelper.QueryByFieldName(p_FieldName, p_Databases).ToList();
      if (!fields.Any())
      {
        throw new AldevelApiException(System.Net.HttpStatusCode.BadRequest, "INVALID_FIELD", string.Format("No fields were found for the name \"{0}\".", p_FieldName));
      }
      return fields.Select(CreateIncludeFieldValueBaseModel);
    }

    private IEnumerable<IncludeFieldValueBaseModel> GetExistingFieldsForFieldName(string p_FieldName, IEnumerable<IDatabaseWrapper> p_Databases)
    {
      // Unlike the lookup above, an empty result is returned as is, with no error.
      return m_FieldQueryHelper.QueryByFieldName(p_FieldName, p_Databases).ToList().Select(CreateIncludeFieldValueBaseModel);
    }

    private static IncludeFieldValueBaseModel CreateIncludeFieldValueBaseModel(IItem p_Field)
    {
      return new IncludeFieldValueBaseModel
               {
                 Name = p_Field.Name,
                 DisplayName = p_Field.DisplayName,
                 Guid = p_Field.ID.Guid.ToString("B"),
               };
    }
  }
}
