/*
 * Fills one AldevelIndexableItem, the Document property created in the constructor, from a wrapped
 * Sitecore indexable. Item fields, fixed metadata and computed fields are handled here, and
 * subclass-specific parts such as permissions, links, binary data and the permanent ID come from
 * the abstract members. Every value ends in the protected SetMetadata, which runs the value, or
 * each element of a non-string sequence, through the field-converter pipeline before storing it on
 * Document. Field selection combines a case-insensitive excluded set, the IndexAllFields switch,
 * text-field detection and the included-ID list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.SearchProvider.FieldConfiguration;
using Aldevel.SearchProvider.FieldReaders;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.ComputedFields;
using Sitecore.Diagnostics;

namespace Aldevel.SearchProvider.Documents
{
  /// <summary>
  /// Base for builders that fill one AldevelIndexableItem per indexable; the abstract members
  /// supply the parts that differ per subclass.
  /// </summary>
  public abstract class AbstractDocumentBuilder : IDocumentBuilder
  {
    /// <summary>
    /// One logger shared by all builder instances, named after this class through reflection on the
    /// current method's declaring type.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// The document being filled; it is created once in the constructor and written in place by
    /// every Add method, so one builder instance serves one indexable.
    /// </summary>
    public AldevelIndexableItem Document
    {
      get; protected set;
    }

    /// <summary>
    /// Gets the fields that are marked as not indexed in the index configuration.
    /// </summary>
    private readonly HashSet<string> m_OptionsExcludedFields;
    /// <summary>
    /// The constructor checks each injected collaborator for null and assigns it once; the
    /// protected ones are available to subclasses.
    /// </summary>
    protected readonly IFieldReaderFactory m_FieldReaderFactory;
    protected readonly IIndexableWrapper m_Indexable;
    protected readonly AldevelIndexConfiguration m_Configuration;
    protected readonly IDocumentBuilderOptions m_Options;
    protected readonly IItemLinkFactory m_ItemLinkFactory;
    protected readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
    protected readonly IAccessRulesHierarchyFactory m_ReadAccessRuleFactory;

    private readonly IPipelineArgsFactory m_PipelineArgsFactory;
    private readonly IFieldConfigurationFactory m_FieldConfigurationFactory;
    /// <summary>
    /// Supplies the two rebuild dates that AddMetadata writes on every document.
    /// </summary>
    private readonly PropertyStoreConfig m_PropertyStoreConfig;

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>    
    protected AbstractDocumentBuilder(
      IIndexableWrapper p_Indexable, 
      IFieldReaderFactory p_FieldReaderFactory,
      IFieldConfigurationFactory p_FieldConfigurationFactory,
      IItemLinkFactory p_ItemLinkFactory,
      IAccessRulesHierarchyFactory p_ReadAccessRuleFactory,
      IPipelineRunnerHandler p_PipelineRunnerHandler,
      IPipelineArgsFactory p_PipelineArgsFactory,
      AldevelIndexConfiguration p_Configuration,
      PropertyStoreConfig p_PropertyStoreConfig)
    {
      // A null argument fails here, before Document or any field is assigned.
      Precondition.NotNull(p_Indexable, () => p_Indexable);
      Precondition.NotNull(p_FieldReaderFactory, () => p_FieldReaderFactory);
      Precondition.NotNull(p_FieldConfigurationFactory, () => p_FieldConfigurationFactory);
      Precondition.NotNull(p_ItemLinkFactory, () => p_ItemLinkFactory);
      Precondition.NotNull(p_ReadAccessRuleFactory, () => p_ReadAccessRuleFactory);
      Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
      Precondition.NotNull(p_PipelineArgsFactory, () => p_PipelineArgsFactory);
      Precondition.NotNull(p_Configuration, () => p_Configuration);
      Precondition.NotNull(p_PropertyStoreConfig, () => p_PropertyStoreConfig);

      Document = new AldevelIndexableItem();

      m_PipelineArgsFactory = p_PipelineArgsFactory;
      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
      m_FieldConfigurationFactory = p_FieldConfigurationFactory;
      m_FieldReaderFactory = p_FieldReaderFactory;
      m_ItemLinkFactory = p_ItemLinkFactory;
      m_ReadAccessRuleFactory = p_ReadAccessRuleFactory;
      m_Indexable = p_Indexable;
      m_Configuration = p_Configuration;
      // Missing DocumentOptions fall back to a default DocumentBuilderOptions, so m_Options is
      // non-null for the builder's whole lifetime.
      m_Options = m_Configuration.DocumentOptions ?? new DocumentBuilderOptions();
      m_PropertyStoreConfig = p_PropertyStoreConfig;

      // Excluded entries are copied into a case-insensitive set; with no configured list the set
      // is empty and nothing is excluded. Example: a configured entry 'Title' also excludes a
      // field named 'title'.
      m_OptionsExcludedFields = m_Options.ExcludedFields != null ? new HashSet<string>(m_Options.ExcludedFields, StringComparer.OrdinalIgnoreCase) : new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    }
    #endregion


    /// <inheritdoc />
    public abstract void AddBinaryData();

    /// <inheritdoc />
    public abstract void AddAldevelUniqueUri();

    /// <inheritdoc />
    public abstract void AddLinks();

    /// <inheritdoc />
    public abstract string GetPermanentId();

    /// <inheritdoc />
    public abstract void AddPermissions();

    /// <inheritdoc />
    public abstract void AddSpecialFields();

    /// <summary>
    /// Walks the indexable's fields, drops excluded ones, groups the rest by field name and hands
    /// one field per group to AddFieldIfValid, which applies the remaining inclusion rules.
    /// </summary>
    public void AddItemFields()
    {
      // Loading happens only in this mode; otherwise Fields is enumerated as it already stands.
      if (m_Options.IndexAllFields)
      {
        // Loads the entire item field collection by loading all versions of every field.
        m_Indexable.Indexable.LoadAllFields();
      }

      // Excluded fields are filtered out here.
      // Fields are grouped here in order to merge fields having the same ID (from different versions or other), also for de-duplication.
      // The same field might exist in multiple languages on the same item when a shared field is being inherited from another language. 
      // Such field would share the same ID and have a different value for each language version. In order to avoid duplicating the value when
      // reading those fields a 'GroupField' is used to wrap all fields that share the same ID and these are grouped together.
      foreach (
        var fieldGroup in
          m_Indexable.Indexable.Fields.Where(field => !IsFieldExcluded(field)).GroupBy(field => field.Name))
      {
        // The grouping key is the field name. A group of one is passed as is, while two or more
        // same-named fields, such as three language versions, are wrapped in one
        // GroupedIndexableDataField, so AddField runs once for that name.
        IIndexableDataField field = fieldGroup.Count() == 1 ? fieldGroup.First() : new GroupedIndexableDataField(fieldGroup);

        // Exclusion was already applied by the Where above; AddFieldIfValid checks it again and
        // then decides inclusion.
        AddFieldIfValid(field);
      }
    }

    /// <summary>
    /// Writes the two rebuild dates, then the indexable's identity, path and culture, then the
    /// permanent ID supplied by the subclass, each through SetMetadata and its converter pipeline.
    /// </summary>
    public virtual void AddMetadata()
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      //Those values must be the same on each server.
      SetMetadata(Document, "lastRebuildDate", m_PropertyStoreConfig.LastRebuildDate);
      SetMetadata(Document, "lastFieldsUpdateDate", m_PropertyStoreConfig.LastFieldsUpdateDate);

      // A null Indexable skips only the identity block; the dates and the permanent ID are still
      // written.
      if (m_Indexable.Indexable != null)
      {
        SetMetadata(m_Indexable.Indexable, Document);
      }

      SetMetadata(Document, "permanentid", GetPermanentId());

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);

    }

    /// <summary>
    /// Evaluates each configured computed field against the indexable and stores the result through
    /// AddSpecialField, which honours the excluded list. A failing field is logged and skipped,
    /// unless SkipItemOnComputedFieldError is set; in that case the exception propagates and the
    /// remaining computed fields are not evaluated.
    /// </summary>
    public virtual void AddComputedFields()
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      foreach (IComputedIndexField field in m_Options.ComputedIndexFields)
      {
        try
        {
          AddSpecialField(field.FieldName, field.ComputeFieldValue(m_Indexable.Indexable));
        }
        catch (Exception ex)
        {
          s_Logger.Error(
            string.Format(
              "An error has occurred while evaluating the '{0}' computed field on item '{1}'.", field.FieldName,
              m_Indexable.Indexable.UniqueId), ex);

          if (m_Configuration.SkipItemOnComputedFieldError)
          {
            s_Logger.Debug(
              string.Format("Item '{0}' will be skipped due to an error while evaluating the '{1}' computed field.",
                            m_Indexable.Indexable.UniqueId, field.FieldName));

            // A bare throw keeps the original exception and its stack trace for the caller.
            throw;
          }
        }
      }

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    /// <summary>
    /// The factory picks a reader for the field, and that reader supplies both the value and the
    /// index field name, so the stored name can differ from the Sitecore field name. When no reader
    /// is returned, nothing is written for the field.
    /// </summary>
    public void AddField(IIndexableDataField p_Field)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      Precondition.NotNull(p_Field, () => p_Field);

      IFieldReader fieldReader = m_FieldReaderFactory.GetFieldReader(p_Field);

      if (fieldReader != null)
      {
        object value = fieldReader.GetFieldValue(p_Field);
        string fieldName = fieldReader.GetIndexFieldName(p_Field);

        SetMetadata(Document, fieldName, value);
      }

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    /// <summary>
    /// Checks run in this order: excluded fields never pass; IndexAllFields then accepts every
    /// other field; otherwise text fields pass, and a non-text field passes only when its ID is
    /// listed in IncludedFields.
    /// </summary>
    protected virtual void AddFieldIfValid(IIndexableDataField p_Field)
    {
      if (m_Options == null)
      {
        return;
      }

      if (IsFieldExcluded(p_Field))
      {
        return;
      }

      if (m_Options.IndexAllFields)
      {
        AddField(p_Field);
        return;
      }

      if (IndexOperationsHelper.IsTextField(p_Field))
      {
        AddField(p_Field);
        return;
      }

      if (IsFieldIncluded(p_Field))
      {
        AddField(p_Field);
      }
    }

    /// <summary>
    /// Unlike item fields, special fields are matched only by name, against the options'
    /// ExcludedFields list.
    /// </summary>
    protected virtual void AddSpecialField(string p_FieldName, object p_FieldValue)
    {
      if (!m_Options.HasExcludedFields || !m_Options.ExcludedFields.Contains(p_FieldName))
      {
        SetMetadata(Document, p_FieldName, p_FieldValue);
      }
    }

    /// <summary>
    /// Strings are stored as one value even though they are IEnumerable. Any other sequence is
    /// converted element by element, elements that convert to null are dropped, and the rest are
    /// joined with MultipleValueSeparator into one string. Example: {"a", "b"} with separator ';'
    /// gives "a;b" if the converter returns each element unchanged.
    /// </summary>
    protected void SetMetadata(AldevelIndexableItem p_AldevelIndexableItem, string p_Name, object p_Value)
    {
      var enumerable = p_Value as IEnumerable;

      // A null or empty name stores nothing and only logs a warning.
      if (string.IsNullOrEmpty(p_Name) == false)
      {
        if (enumerable != null && !(p_Value is string))
        {
          var convertedValues = new List<object>();
          foreach (var item in enumerable)
          {
            object convertedItem = GetConvertedValue(p_Name, item);
            if (convertedItem != null)
            {
              convertedValues.Add(convertedItem);
            }
          }

          // Each kept element is turned into text with ToString; an empty sequence yields an empty
          // string, which is still stored.
          string outcome = string.Join(m_Configuration.MultipleValueSeparator, convertedValues.Select(value => value.ToString()));

          p_AldevelIndexableItem.SetMetadata(p_Name, outcome);
        }
        else
        {
          // A single value, including null, goes through the converter as is, and its result is
          // stored as returned.
          object converted = GetConvertedValue(p_Name, p_Value);
          p_AldevelIndexableItem.SetMetadata(p_Name, converted);
        }
      }
      else
      {
        s_Logger.Warn(
          String.Format("The field with the value {0} on the item {1} has an invalid name.", p_Value,
                        p_AldevelIndexableItem.Id));
      }
    }

    /// <summary>
    /// Builds converter args from the name and value, runs the pipeline, and returns whatever value
    /// the args hold afterwards, so pipeline processors can replace the value.
    /// </summary>
    private object GetConvertedValue(string p_Name, object p_Value)
    {
      AldevelFieldConverterPipelineArgs fieldConverterArgs = m_PipelineArgsFactory.CreateFieldConverterArgs(p_Name, p_Value);
      m_PipelineRunnerHandler.RunPipeline(fieldConverterArgs);

      return fieldConverterArgs.FieldValue;
    }

    /// <summary>
    /// Copies identity and location from the Sitecore indexable. Path and PrintablePath both get
    /// AbsolutePath, Id and UniqueId are set only when present, and each is also written as
    /// metadata under its MetadataNames key. Culture is written only when non-null.
    /// </summary>
    private void SetMetadata(IIndexable p_SitecoreIndexableItem, AldevelIndexableItem p_AldevelIndexableItem)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      Assert.IsNotNull(p_SitecoreIndexableItem, "p_SitecoreIndexableItem");
      Assert.IsNotNull(p_AldevelIndexableItem, "p_AldevelIndexableItem");

      p_AldevelIndexableItem.Path = p_SitecoreIndexableItem.AbsolutePath;
      p_AldevelIndexableItem.PrintablePath = p_AldevelIndexableItem.Path;

      if (p_SitecoreIndexableItem.Id != null && p_SitecoreIndexableItem.Id.Value != null)
      {
        p_AldevelIndexableItem.Id = p_SitecoreIndexableItem.Id.Value.ToString();
        SetMetadata(p_AldevelIndexableItem, MetadataNames.s_IndexableItemID,
                    p_SitecoreIndexableItem.Id.Value.ToString());
      }

      if (p_SitecoreIndexableItem.UniqueId != null && p_SitecoreIndexableItem.UniqueId.Value != null)
      {
        p_AldevelIndexableItem.UniqueId = p_SitecoreIndexableItem.UniqueId.Value.ToString();
        SetMetadata(p_AldevelIndexableItem, MetadataNames.s_IndexableItemUniqueID,
                    p_SitecoreIndexableItem.UniqueId.Value.ToString());
      }

      SetMetadata(p_AldevelIndexableItem, MetadataNames.s_AbsolutePath, p_SitecoreIndexableItem.AbsolutePath);
      SetMetadata(p_AldevelIndexableItem, MetadataNames.s_DataSource, p_SitecoreIndexableItem.DataSource);
      if (p_SitecoreIndexableItem.Culture != null)
      {
        SetMetadata(p_AldevelIndexableItem, MetadataNames.s_Culture, p_SitecoreIndexableItem.Culture.ToString());
      }

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    /// <summary>
    /// A field is excluded when either its ID text or its name is in the case-insensitive set, so a
    /// configuration entry may use either form.
    /// </summary>
    private bool IsFieldExcluded(IIndexableDataField p_Field)
    {
      return m_OptionsExcludedFields.Contains(p_Field.Id.ToString()) || m_OptionsExcludedFields.Contains(p_Field.Name);
    }

    /// <summary>
    /// Only fields whose Id is a Sitecore.Data.ID can pass, by case-insensitive comparison of the
    /// ID text with IncludedFields; other ID types always return false here.
    /// </summary>
    private bool IsFieldIncluded(IIndexableDataField p_Field)
    {
      var idField = p_Field.Id as Sitecore.Data.ID;
      return idField != null && m_Options.IncludedFields.Contains(idField.ToString(),
                                                                                     StringComparer.OrdinalIgnoreCase);
    }

    public abstract void AddAnalyticsFields();

    public abstract void AddWorkFlowState();
  }
}
