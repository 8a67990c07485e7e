/*
 * Builds the search document for one indexable item. Each Add step writes into the shared
 * Document: binary data, unique URI, clickable link, analytics profile fields, metadata, read
 * permissions, built-in special fields and workflow state. AddFieldIfValid and AddSpecialField
 * drop field names found in the template, media or global exclusion lists before anything is
 * written. AddMetadata runs the base metadata first, then the private SetMetadata overload, which
 * gathers item details, foreign-key values and the languages that have versions. AddBinaryData,
 * AddAldevelUniqueUri and AddLinks log and swallow their exceptions, while the other steps let
 * exceptions escape to the caller.
 */
using System;
using System.Linq;
using System.Reflection;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Fields.Analytics;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Documents.BinaryDataPropertiesWriter;
using Aldevel.SearchProvider.FieldConfiguration;
using Aldevel.SearchProvider.FieldReaders;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Pipelines.IndexingFilters;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Configuration;
using Sitecore.Globalization;
using Sitecore.ContentSearch.Utilities;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Configuration.ForeignKeys;

namespace Aldevel.SearchProvider.Documents
{

  public class DocumentBuilder : AbstractDocumentBuilder
  {

    internal static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// True when the item has a non-empty TemplateID. It gates the template-field exclusions, and
    /// stays false when the indexable has no item.
    /// </summary>
    private readonly bool m_IsTemplate;
    /// <summary>
    /// Copied once from the options in the constructor, so both exclusion methods read this cached
    /// value instead of the options.
    /// </summary>
    private readonly bool m_HasExcludedTemplateFields;
    private readonly IItemBoostingManager m_ItemBoostingManager;
    private readonly IFieldFactory m_FieldFactory;

    /// <summary>
    /// The concrete writer is fixed here rather than injected, so media bytes are read while the
    /// document is built.
    /// </summary>
    private readonly IBinaryDataPropertiesWriter m_BinaryDataPropertiesWriter;

    public DocumentBuilder(Framework.Items.IIndexableWrapper p_Indexable,
            IFieldReaderFactory p_FieldReaderFactory,
            IFieldConfigurationFactory p_FieldConfigurationFactory,
            IItemLinkFactory p_ItemLinkFactory,
            IAccessRulesHierarchyFactory p_ReadAccessRuleFactory,
            IPipelineRunnerHandler p_PipelineRunnerHandler,
            IPipelineArgsFactory p_PipelineArgsFactory,
            IItemBoostingManager p_ItemBoostingManager,
            AldevelIndexConfiguration p_Configuration,
            IFieldFactory p_FieldFactory,
      PropertyStoreConfig p_PropertyStoreConfig) : base(p_Indexable, p_FieldReaderFactory, p_FieldConfigurationFactory, p_ItemLinkFactory, p_ReadAccessRuleFactory, p_PipelineRunnerHandler, p_PipelineArgsFactory, p_Configuration, p_PropertyStoreConfig)
    {
      s_Logger.TraceEntering("DocumentBuilder");
      Framework.CNL.Precondition.NotNull(p_ItemBoostingManager, () => () => p_ItemBoostingManager);
      Framework.CNL.Precondition.NotNull(p_FieldFactory, () => () => p_FieldFactory);

      m_HasExcludedTemplateFields = m_Options.HasExcludedTemplateFields;

      m_ItemBoostingManager = p_ItemBoostingManager;
      m_FieldFactory = p_FieldFactory;

      m_BinaryDataPropertiesWriter = new BinaryDataInQueuePropertiesWriter();

      // With no item the template flag keeps its default of false, so template-field exclusions
      // never apply to this builder.
      if (p_Indexable.Item != null)
      {
        m_IsTemplate = !string.IsNullOrEmpty(p_Indexable.Item.TemplateID);
      }

      s_Logger.TraceExiting("DocumentBuilder");
    }

    public override void AddBinaryData()
    {
      s_Logger.TraceEntering("AddBinaryData");

      try
      {
        // Document and the wrapped indexable go straight to the writer, which fills the document's
        // binary data only for media items with a non-zero size.
        m_BinaryDataPropertiesWriter.WriteProperties(Document, m_Indexable);
      }
      catch (Exception ex)
      {
        // The item ID is read with ?. so a missing item cannot throw inside the handler.
        s_Logger.Error(string.Format("An error has occurred while adding binary data to item '{0}'.", m_Indexable.Item?.ID), ex);
      }

      s_Logger.TraceExiting("AddBinaryData");
    }

    public override void AddAldevelUniqueUri()
    {
      try
      {
        // The URI is resolved by running a pipeline over these args. Whatever the processors leave
        // in ResolvedItemUri, including null, becomes Document.Uri.
        var aldevelResolveItemUniqueUriArgs = new AldevelResolveItemUniqueUriArgs(m_Indexable);
        m_PipelineRunnerHandler.RunPipeline(aldevelResolveItemUniqueUriArgs);

        Document.Uri = aldevelResolveItemUniqueUriArgs.ResolvedItemUri;
      }
      catch (Exception ex)
      {
        s_Logger.Error(string.Format("An error has occurred while setting Uri to item '{0}'.", m_Indexable.Item?.ID), ex);
      }
    }

    public override void AddLinks()
    {
      s_Logger.TraceEntering("AddLinks");

      try
      {
        Document.ClickableUri = m_ItemLinkFactory.GetClickableUri(m_Indexable);
      }
      catch (Exception ex)
      {
        s_Logger.Error(string.Format("An error has occurred while setting ClickableUri to item '{0}'.", m_Indexable.Item?.ID), ex);
      }

      s_Logger.TraceExiting("AddLinks");
    }

    public override void AddAnalyticsFields()
    {
      s_Logger.TraceEntering("AddAnalyticsFields");

      // The tracking field comes from the field factory, not from m_Indexable. Nothing is written
      // unless analytics indexing is enabled and the field is non-null and valid.
      if (m_Configuration.IndexAnalyticsFields)
      {
        ITrackingField field = m_FieldFactory.GetTrackingField();
        if (field != null && field.IsValid)
        {
          foreach (var profile in field.Profiles)
          {
            if (profile.HasProfileCard)
            {
              // Card IDs and card names are each joined into one value with the configured
              // separator. For example, two cards with a separator of ";" give "id1;id2".
              AddSpecialField(AnalyticsFieldNameFormatter.GetProfileCardField(profile.Name), string.Join(m_Configuration.MultipleValueSeparator, profile.GetAllProfileCardIds().Select(cardId => cardId.ToString())));
              AddSpecialField(AnalyticsFieldNameFormatter.GetProfileCardNameField(profile.Name), string.Join(m_Configuration.MultipleValueSeparator, profile.GetAllProfileCardNames()));
            }

            // Every profile key writes two fields, its raw value and its percentage, whether or
            // not the profile has cards.
            profile.Keys.ForEach(key =>
            {
              AddSpecialField(AnalyticsFieldNameFormatter.GetProfileKeyField(profile.Name, key.Name), key.Value);
              AddSpecialField(AnalyticsFieldNameFormatter.GetProfileKeyPercentField(profile.Name, key.Name), key.PercentValue);
            });
          }
        }
      }

      s_Logger.TraceExiting("AddAnalyticsFields");
    }

    public override void AddMetadata()
    {
      s_Logger.TraceEntering("AddMetadata");

      // The base metadata is written first; boosting and item metadata are added after it.
      base.AddMetadata();

      if (m_Indexable.Indexable != null)
      {
        // Boosting is resolved from the inner indexable and is skipped when that indexable is
        // null.
        SetMetadata(Document, MetadataNames.s_BoostingValue, m_ItemBoostingManager.ResolveBoosting(m_Indexable.Indexable));
      }

      if (m_Indexable.Item != null)
      {
        SetMetadata(m_Indexable.Item, Document);
      }

      s_Logger.TraceExiting("AddMetadata");
    }

    public override string GetPermanentId()
    {
      // Requires a non-null item. The result is the item ID converted by ToShortID, as a string.
      return (m_Indexable.Item.ID.ToShortID()).ToString();
    }

    public override void AddPermissions()
    {
      s_Logger.TraceEntering("AddPermissions");

      // Permissions are replaced with the access-rule hierarchy the factory builds for this
      // indexable.
      LoadPermission(m_Indexable, Document);

      s_Logger.TraceExiting("AddPermissions");
    }



    public override void AddSpecialFields()
    {
      s_Logger.TraceEntering("AddSpecialFields");

      // These two fields pass through the same exclusion checks as every other special field.
      // m_Indexable.Indexable must be non-null here.
      AddSpecialField(SitecoreSpecialFields.UniqueID, m_Indexable.Indexable.UniqueId);
      AddSpecialField(SitecoreSpecialFields.DataSource, m_Indexable.Indexable.DataSource);
      var propertyStoreIndexableItem = m_Indexable.SitecoreIndexableItem;
      var builtinFields = m_Indexable.BuiltinFields;
      // The storage formatter is pushed onto the property-store item before any field is written.
      // IsLatestVersion on the built-in fields is refreshed from the item's versions, so the
      // LatestVersion field written below matches the item.
      if (propertyStoreIndexableItem != null)
      {
        propertyStoreIndexableItem.IndexFieldStorageValueFormatter = base.m_Configuration.IndexFieldStorageValueFormatter;
        if (builtinFields != null)
        {
          builtinFields.IsLatestVersion = propertyStoreIndexableItem.Item.Versions.IsLatestVersion();
        }
      }
      // Without built-in fields, only UniqueID and DataSource are written.
      if (builtinFields != null)
      {
        // These identity fields are written regardless of ExcludeAllSpecialFields, although
        // AddSpecialField can still drop each one by name.
        AddSpecialField(SitecoreSpecialFields.ID, builtinFields.ID);
        AddSpecialField(SitecoreSpecialFields.Database, builtinFields.Database);
        AddSpecialField(SitecoreSpecialFields.Language, builtinFields.Language);
        AddSpecialField(SitecoreSpecialFields.Template, builtinFields.TemplateId);
        AddSpecialField(SitecoreSpecialFields.Parent, builtinFields.Parent);
        AddSpecialField(SitecoreSpecialFields.LatestVersion, builtinFields.IsLatestVersion);
        AddSpecialField(SitecoreSpecialFields.Version, builtinFields.Version);
        AddSpecialField(SitecoreSpecialFields.Group, builtinFields.Group);
        AddSpecialField(SitecoreSpecialFields.IsClone, builtinFields.IsClone);
        AddSpecialField(SitecoreSpecialFields.FullPath, builtinFields.FullPath);

        // ExcludeAllSpecialFields suppresses only the descriptive fields in this block, not the
        // identity fields above.
        if (!m_Options.ExcludeAllSpecialFields)
        {

          AddSpecialField(SitecoreSpecialFields.Name, builtinFields.Name);
          AddSpecialField(SitecoreSpecialFields.DisplayName, builtinFields.DisplayName);
          AddSpecialField(SitecoreSpecialFields.Creator, builtinFields.CreatedBy);
          AddSpecialField(SitecoreSpecialFields.Editor, builtinFields.UpdatedBy);
          AddSpecialField(SitecoreSpecialFields.TemplateName, builtinFields.TemplateName);
          AddSpecialField(SitecoreSpecialFields.Created, builtinFields.CreatedDate);
          AddSpecialField(SitecoreSpecialFields.Updated, builtinFields.UpdatedDate);
          AddSpecialField(SitecoreSpecialFields.Path, builtinFields.Paths);
          AddSpecialField(SitecoreSpecialFields.Tags, m_Options.Tags);
          // The small date fields reuse the created and updated dates under different field names.
          AddSpecialField(SitecoreSpecialFields.SmallCreatedDate, builtinFields.CreatedDate);
          AddSpecialField(SitecoreSpecialFields.SmallUpdatedDate, builtinFields.UpdatedDate);

          // These values are read from the item by field name rather than from the built-in
          // fields, so m_Indexable.Item must be non-null here.
          AddSpecialField(SitecoreSpecialFields.Content, m_Indexable.Item.GetFieldValue(SitecoreSpecialFields.Content));
          AddSpecialField(SitecoreSpecialFields.Hidden, m_Indexable.Item.GetFieldValue(SitecoreSpecialFields.Hidden));
          AddSpecialField(SitecoreSpecialFields.AllTemplates, m_Indexable.Item.GetFieldValue(SitecoreSpecialFields.AllTemplates));
          AddSpecialField(SitecoreSpecialFields.Icon, m_Indexable.Item.GetFieldValue(SitecoreSpecialFields.Icon));
          AddSpecialField(SitecoreSpecialFields.Links, m_Indexable.Item.GetFieldValue(SitecoreSpecialFields.Links));
          AddSpecialField(SitecoreSpecialFields.Lock, m_Indexable.Item.GetFieldValue(SitecoreSpecialFields.Lock));
          AddSpecialField(SitecoreSpecialFields.IndexName, m_Indexable.Item.GetFieldValue(SitecoreSpecialFields.IndexName));
          AddSpecialField(SitecoreSpecialFields.Bucket, m_Indexable.Item.GetFieldValue(SitecoreSpecialFields.Bucket));
          AddSpecialField(SitecoreSpecialFields.Url, m_Indexable.Item.GetFieldValue(SitecoreSpecialFields.Url));
          AddSpecialField(SitecoreSpecialFields.Semantics, m_Indexable.Item.GetFieldValue(SitecoreSpecialFields.Semantics));
        }
      }

      s_Logger.TraceExiting("AddSpecialFields");
    }

    public override void AddWorkFlowState()
    {
      s_Logger.TraceEntering("AddWorkFlowState");

      // Workflow state is written only when the item, its state and the resolved workflow state
      // are all non-null; the display name is stored, not an ID.
      if (m_Indexable.Item != null && m_Indexable.Item.State != null)
      {
        var state = m_Indexable.Item.State.GetWorkflowState();
        if (state != null)
        {
          SetMetadata(Document, MetadataNames.s_WorkflowState, state.DisplayName);
        }
      }

      s_Logger.TraceExiting("AddWorkFlowState");
    }

    /// <summary>
    /// Nothing is added when the options are null. Template exclusions apply only when the item has
    /// a template ID and template exclusions are configured. Media exclusions apply only to media
    /// items. The global ExcludedFields list is not checked here; surviving fields go on to the
    /// base check.
    /// </summary>
    protected override void AddFieldIfValid(IIndexableDataField p_Field)
    {
      if (m_Options != null)
      {
        if (m_IsTemplate && m_HasExcludedTemplateFields)
        {
          if (m_Options.ExcludedTemplateFields.Contains(p_Field.Name))
          {
            return;
          }
        }

        if (IsMediaItem() && m_Options.HasExcludedMediaFields)
        {
          if (m_Options.ExcludedMediaFields.Contains(p_Field.Name))
          {
            return;
          }
        }

        base.AddFieldIfValid(p_Field);
      }
    }

    protected override void AddSpecialField(string p_FieldName, object p_FieldValue)
    {
      // Requires non-null options. When HasExcludedFields is false, every check below is skipped,
      // so even names listed in the template or media lists are written.
      if (m_Options.HasExcludedFields)
      {
        if (m_IsTemplate && m_HasExcludedTemplateFields)
        {
          if (m_Options.ExcludedTemplateFields.Contains(p_FieldName))
          {
            return;
          }
        }

        if (IsMediaItem() && m_Options.HasExcludedMediaFields)
        {
          if (m_Options.ExcludedMediaFields.Contains(p_FieldName))
          {
            return;
          }
        }

        // A name is dropped if any one list matches it. For example, "Icon" on a media item is
        // skipped if it appears in either ExcludedMediaFields or ExcludedFields.
        if (m_Options.ExcludedFields.Contains(p_FieldName))
        {
          return;
        }
      }

      SetMetadata(Document, p_FieldName, p_FieldValue);
    }

    private bool IsMediaItem()
    {
      // The same test the binary writer uses, applied to this builder's own indexable.
      return m_Indexable.Item != null && m_Indexable.Item.Paths != null && m_Indexable.Item.Paths.IsMediaItem;
    }

    private void LoadPermission(Framework.Items.IIndexableWrapper p_SitecoreIndexableItem, AldevelIndexableItem p_AldevelIndexableItem)
    {
      s_Logger.TraceEntering("LoadPermission");

      p_AldevelIndexableItem.Permissions = m_ReadAccessRuleFactory.CreateAccessRulesHierarchy(p_SitecoreIndexableItem);

      s_Logger.TraceExiting("LoadPermission");
    }

    /// <summary>
    /// Each configured foreign key is matched on template name, ignoring case. If the item's
    /// template is the value side, the corresponding key field supplies the data; otherwise, if it
    /// is the key side, the key field itself does. The value side wins when both template names
    /// match.
    /// </summary>
    private void SetForeignKeysMetadata(IItem p_Item, AldevelIndexableItem p_AldevelIndexableItem)
    {
      foreach (var foreignKey in m_Configuration.ForeignKeysConfiguration.ForeignKeys)
      {
        if (p_Item.TemplateName.Equals(foreignKey.ValueInfo.TemplateName, StringComparison.OrdinalIgnoreCase))
        {
          SetMetadataForForeignKey(foreignKey.ValueInfo.CorrespondingKeyFieldName, p_Item, p_AldevelIndexableItem, foreignKey);
        }
        else if (p_Item.TemplateName.Equals(foreignKey.KeyInfo.TemplateName, StringComparison.OrdinalIgnoreCase))
        {
          SetMetadataForForeignKey(foreignKey.KeyInfo.FieldName, p_Item, p_AldevelIndexableItem, foreignKey);
        }
      }
    }

    private void SetMetadataForForeignKey(string p_FieldName, IItem p_Item, AldevelIndexableItem p_AldevelIndexableItem, ForeignKeyConfiguration p_ForeignKey)
    {
      object fieldValue = null;

      // Names equal to MetadataNames.s_ID or s_Name, ignoring case, are served from the indexable
      // ID and the item name. Any other name is read through its field reader, and stays null if
      // the field or the reader is missing.
      if (p_FieldName.Equals(MetadataNames.s_ID, StringComparison.OrdinalIgnoreCase))
      {
        fieldValue = m_Indexable.Indexable.Id;
      }
      else if (p_FieldName.Equals(MetadataNames.s_Name, StringComparison.OrdinalIgnoreCase))
      {
        fieldValue = p_Item.Name;
      }
      else
      {
        var field = m_Indexable.Indexable.GetFieldByName(p_FieldName);
        if (field != null)
        {
          var fieldReader = m_FieldReaderFactory.GetFieldReader(field);
          if (fieldReader != null)
          {
            fieldValue = fieldReader.GetFieldValue(field);
          }
        }
      }

      if (fieldValue != null && !string.IsNullOrEmpty(fieldValue.ToString()))
      {
        // Values are split on '|' and each one gets the item's language name appended. For
        // example, "a|b" with language "en" and a separator of ";" becomes "aen;ben".
        var values = fieldValue.ToString().Split(new[] { '|' });
        values = values.Select(s => s + p_Item.Language.Name).ToArray();

        var valuesAsString = string.Join(m_Configuration.MultipleValueSeparator, values);
        // Always written under the key side's field name in lower case, so value-side and key-side
        // items store their values under the same metadata name.
        SetMetadata(p_AldevelIndexableItem, p_ForeignKey.KeyInfo.FieldName.ToLowerInvariant(), valuesAsString);
      }
      else
      {
        s_Logger.Debug(string.Format("The field {0} on the item {1} has a null value when trying to set its metadata for the foreign keys.", p_FieldName, p_Item.ID));
      }
    }

    private void SetMetadata(IItem p_Item, AldevelIndexableItem p_AldevelIndexableItem)
    {
      s_Logger.TraceEntering("SetMetadata");

      p_AldevelIndexableItem.Title = p_Item.DisplayName;
      p_AldevelIndexableItem.HasSubItems = p_Item.HasChildren;

      SetMetadata(p_AldevelIndexableItem, MetadataNames.s_ParentID, p_Item.ParentID);
      p_AldevelIndexableItem.ParentId = p_Item.ParentID;
      // The MIME type is reset to empty and replaced below only for media items that resolve to a
      // media item.
      p_AldevelIndexableItem.BinaryDataMimeType = "";

      if (p_Item.Visualization != null)
      {
        IItemLayout layout;
        // An InvalidOperationException while reading the layout is rethrown as
        // InvalidDeviceException with the item ID, so it escapes AddMetadata.
        try
        {
          layout = p_Item.Visualization.Layout;
        }
        catch (InvalidOperationException ex)
        {
          throw new InvalidDeviceException(p_Item.ID.ToString(), ex);
        }

        // HasLayout is written whenever Visualization exists; the layout ID only when Aldevel
        // fields are enabled.
        SetMetadata(p_AldevelIndexableItem, MetadataNames.s_HasLayout, layout != null);
        if (layout != null)
        {
          if (m_Configuration.IndexAldevelFields)
          {
            SetMetadata(p_AldevelIndexableItem, MetadataNames.s_LayoutID, layout.Id);
          }
        }
      }

      if (p_Item.Paths != null && p_Item.Paths.IsMediaItem)
      {
        IMediaItem mediaItem = p_Item.GetMediaItem();
        if (mediaItem != null)
        {
          p_AldevelIndexableItem.BinaryDataMimeType = mediaItem.MimeType;
          // The file name joins the item name and the extension; for example, item "report" with
          // extension "pdf" gives "report.pdf".
          p_AldevelIndexableItem.FileName = p_Item.Name + "." + mediaItem.Extension;
          SetMetadata(p_AldevelIndexableItem, MetadataNames.s_Extension, mediaItem.Extension);
        }
      }

      if (p_Item.Uri != null)
      {
        SetMetadata(p_AldevelIndexableItem, MetadataNames.s_DefaultUri, p_Item.Uri.DefaultUri);
      }

      // Written only when the item has a language set.
      if (p_Item.Language != default(Language))
      {
        SetMetadata(p_AldevelIndexableItem, MetadataNames.s_Language, p_Item.Language.ToString());
      }

      SetLanguagesMetadata(p_Item, p_AldevelIndexableItem);

      // Requires p_Item.Security to be non-null; only Statistics is checked. ModifiedDate and the
      // four audit fields all come from the same statistics object.
      if (p_Item.Security.Statistics != null)
      {
        p_AldevelIndexableItem.ModifiedDate = p_Item.Security.Statistics.Updated;

        SetMetadata(p_AldevelIndexableItem, "Created", p_Item.Security.Statistics.Created);
        SetMetadata(p_AldevelIndexableItem, "CreatedBy", p_Item.Security.Statistics.CreatedBy);
        SetMetadata(p_AldevelIndexableItem, "Updated", p_Item.Security.Statistics.Updated);
        SetMetadata(p_AldevelIndexableItem, "UpdatedBy", p_Item.Security.Statistics.UpdatedBy);
      }

      SetForeignKeysMetadata(p_Item, p_AldevelIndexableItem);

      s_Logger.TraceExiting("SetMetadata");
    }

    private void SetLanguagesMetadata(IItem p_Item, AldevelIndexableItem p_AldevelIndexableItem)
    {
      // Index only the languages where the item has a version
      if (p_Item.Languages != null && p_Item.Languages.Any())
      {
        // A set keeps each language once even if Languages repeats it; its enumeration order, and
        // so the joined order, is not guaranteed.
        var languagesToIndex = new System.Collections.Generic.HashSet<string>();
        var itemId = p_Item.ID.ToString();
        foreach (var language in p_Item.Languages)
        {
          // One database lookup per language: the item is loaded again in that language, and a
          // language with no item or no version is left out.
          var languageItem = p_Item.Database.GetItem(itemId, language);
          if (languageItem != null && languageItem.Versions.HasVersion())
          {
            languagesToIndex.Add(language.ToString());
          }
        }

        // When no language has a version, the Languages metadata is not written at all rather than
        // written empty.
        if (languagesToIndex.Any())
        {
          SetMetadata(p_AldevelIndexableItem, MetadataNames.s_Languages, string.Join(m_Configuration.MultipleValueSeparator, languagesToIndex));
        }
      }
    }
  }
}
