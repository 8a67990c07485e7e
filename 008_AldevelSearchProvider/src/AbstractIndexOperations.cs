/*
 * Turns Sitecore indexables into search documents and pushes adds, updates and deletes into a
 * provider update context. Add and UpdateDocuments share the lazy GetDocumentsToIndex sequence. In
 * that sequence, the item processing pipeline expands one indexable into output items, and each
 * item passes an inbound filter pipeline. The document factory then builds a document, a
 * post-processing pipeline may emit several documents, and a field converter pipeline runs over
 * each document's metadata. Excluded items may be deleted instead. Each public operation rethrows
 * its failures, logging them first only when parallel indexing is enabled, while an exception
 * inside a single pipeline run is logged and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Documents;
using Aldevel.SearchProvider.Documents.BinaryDataPropertiesWriter;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Maintenance;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// The abstract index operations.
  /// </summary>
  public abstract class AbstractIndexOperations : IAldevelIndexOperations
  {
    #region Fields

    /// <summary>
    /// The _logger.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Read only for ParallelIndexingEnabled, which decides whether failures are logged here before
    /// being rethrown.
    /// </summary>
    private readonly IAldevelSettings m_AldevelSettings;
    /// <summary>
    /// Performs every deletion against the update context, whether it is keyed by unique id or by
    /// id.
    /// </summary>
    private readonly IProviderUpdateContextDeleteAccessor m_DeleteAccessor;

    /// <summary>
    /// The m_DocumentFactory.
    /// </summary>
    protected IDocumentFactory m_DocumentFactory;

    /// <summary>
    /// The m_PipelineRunnerHandler.
    /// </summary>
    protected IPipelineRunnerHandler m_PipelineRunnerHandler;

    /// <summary>
    /// Gets or sets the index database properties factory.
    /// </summary>
    /// <value>The index database properties factory.</value>
    internal IIndexDatabasePropertiesFactory IndexDatabasePropertiesFactory { get; set; }

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AbstractIndexOperations" /> class.
    /// </summary>
    protected AbstractIndexOperations(IPipelineRunnerHandler p_PipelineRunnerHandler)
      : this(p_PipelineRunnerHandler, new AldevelSettings(new SettingsWrapper()), ProviderUpdateContextDeleteAccessorProvider.GetInstance())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AbstractIndexOperations" /> class.
    /// </summary>
    /// <param name="p_DocumentFactory">The document factory to use.</param>
    /// <param name="p_PipelineRunnerHandler">The pipeline runner handler to use.</param>
    protected AbstractIndexOperations(IDocumentFactory p_DocumentFactory, IPipelineRunnerHandler p_PipelineRunnerHandler)
      : this(p_DocumentFactory, p_PipelineRunnerHandler, new AldevelSettings(new SettingsWrapper()), ProviderUpdateContextDeleteAccessorProvider.GetInstance())
    {
    }

    /// <summary>
    /// Leaves m_DocumentFactory null; with no factory, GetDocumentsToIndex still runs the item
    /// processing and inbound filter pipelines but yields no documents.
    /// </summary>
    internal AbstractIndexOperations(IPipelineRunnerHandler p_PipelineRunnerHandler, IAldevelSettings p_AldevelSettings, IProviderUpdateContextDeleteAccessor p_DeleteAccessor)
    {
      Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
      Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
      Precondition.NotNull(p_DeleteAccessor, () => p_DeleteAccessor);

      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
      m_AldevelSettings = p_AldevelSettings;
      m_DeleteAccessor = p_DeleteAccessor;
      // Default factory; the internal setter allows it to be replaced after construction.
      IndexDatabasePropertiesFactory = new IndexDatabasePropertiesFactory();
    }

    /// <summary>
    /// Because of the chaining, the handler, settings and accessor are checked and stored before
    /// the document factory is checked.
    /// </summary>
    internal AbstractIndexOperations(IDocumentFactory p_DocumentFactory, IPipelineRunnerHandler p_PipelineRunnerHandler,
      IAldevelSettings p_AldevelSettings, IProviderUpdateContextDeleteAccessor p_DeleteAccessor) : this(p_PipelineRunnerHandler, p_AldevelSettings, p_DeleteAccessor)
    {
      Precondition.NotNull(p_DocumentFactory, () => p_DocumentFactory);

      m_DocumentFactory = p_DocumentFactory;
    }

    #endregion

    #region Public Methods and Operators

    public abstract void Initialize(AldevelIndexConfiguration p_Configuration, IBinaryDataPropertiesWriter p_BinaryDataPropertiesWriter);

    /// <summary>
    /// The update.
    /// </summary>
    /// <param name="p_Indexable">The indexable item.</param>
    /// <param name="p_Context">The context update provider.</param>
    /// <param name="p_IndexConfiguration">The index configuration.</param>
    public abstract void Update(IIndexable p_Indexable, IProviderUpdateContext p_Context, ProviderIndexConfiguration p_IndexConfiguration);

    /// <summary>
    /// The add.
    /// </summary>
    /// <param name="p_Indexable">The document.</param>
    /// <param name="p_Context">The context update provider.</param>
    /// <param name="p_IndexConfiguration">The index configuration.</param>
    public void Add(IIndexable p_Indexable, IProviderUpdateContext p_Context, ProviderIndexConfiguration p_IndexConfiguration)
    {
      s_Logger.TraceEntering();
      Precondition.NotNull(p_Indexable, () => p_Indexable);
      Precondition.NotNull(p_Context, () => p_Context);
      Precondition.NotNull(p_IndexConfiguration, () => p_IndexConfiguration);

      try
      {
        // GetDocumentsToIndex is an iterator, so all pipeline work and document creation happen
        // while this loop enumerates, inside the try, and each document is added before the next
        // is built. The cast gives null when the configuration is not an
        // AldevelIndexConfiguration.
        foreach (var document in GetDocumentsToIndex(p_Indexable, p_Context, p_IndexConfiguration as AldevelIndexConfiguration))
        {
          p_Context.AddDocument(document);
        }
      }
      catch (Exception p_Exception)
      {
        // Whether logged or not, the exception is rethrown unchanged; with parallel indexing
        // disabled, reporting is left to the caller.
        if (m_AldevelSettings.ParallelIndexingEnabled)
        {
          s_Logger.Error(String.Format("An error occurred while adding document '{0}'.", p_Indexable.Id), p_Exception);
        }
        throw;
      }
      s_Logger.TraceExiting();
    }

    /// <summary>
    /// The delete.
    /// </summary>
    /// <param name="p_Indexable">The data.</param>
    /// <param name="p_Context">The context update provider.</param>
    public virtual void Delete(IIndexable p_Indexable, IProviderUpdateContext p_Context)
    {
      s_Logger.TraceEntering();
      Precondition.NotNull(p_Context, () => p_Context);
      Precondition.NotNull(p_Indexable, () => p_Indexable);
      // Starts as the indexable itself so the error message still names something if neither id
      // has been read yet.
      object lIndexableIdentifier = p_Indexable;
      try
      {
        // The unique id takes priority: an indexable with both ids set is deleted by unique id
        // only, and Id is used only when UniqueId is null.
        if (p_Indexable.UniqueId != null)
        {
          lIndexableIdentifier = p_Indexable.UniqueId;
          m_DeleteAccessor.Delete(p_Context, p_Indexable.UniqueId);
        }
        else if (p_Indexable.Id != null)
        {
          lIndexableIdentifier = p_Indexable.Id;
          m_DeleteAccessor.Delete(p_Context, p_Indexable.Id);
        }
        else
        {
          // With neither id there is nothing to address in the index, so the call returns without
          // deleting or throwing.
          s_Logger.Warn("An item has been deleted without any unique id or id - skipping.");
        }
      }
      catch (Exception p_Exception)
      {
        if (m_AldevelSettings.ParallelIndexingEnabled)
        {
          s_Logger.Error(String.Format("An error occurred while deleting document '{0}'.", lIndexableIdentifier), p_Exception);
        }
        throw;
      }
      s_Logger.TraceExiting();
    }

    /// <summary>
    /// The delete.
    /// </summary>
    /// <param name="p_ID">The id.</param>
    /// <param name="p_Context">The context update provider.</param>
    public void Delete(IIndexableId p_ID, IProviderUpdateContext p_Context)
    {
      s_Logger.TraceEntering();
      Precondition.NotNull(p_Context, () => p_Context);
      Precondition.NotNull(p_ID, () => p_ID);
      try
      {
        m_DeleteAccessor.Delete(p_Context, p_ID);
      }
      catch (Exception p_Exception)
      {
        if (m_AldevelSettings.ParallelIndexingEnabled)
        {
          s_Logger.Error(String.Format("An error occurred while deleting document '{0}'.", p_ID), p_Exception);
        }
        throw;
      }
      s_Logger.TraceExiting();
    }

    /// <summary>
    /// The delete.
    /// </summary>
    /// <param name="p_IndexableUniqueId">The indexable's unique id.</param>
    /// <param name="p_Context">The context update provider.</param>
    public void Delete(IIndexableUniqueId p_IndexableUniqueId, IProviderUpdateContext p_Context)
    {
      s_Logger.TraceEntering();
      Precondition.NotNull(p_IndexableUniqueId, () => p_IndexableUniqueId);
      Precondition.NotNull(p_Context, () => p_Context);
      try
      {
        m_DeleteAccessor.Delete(p_Context, p_IndexableUniqueId);
      }
      catch (Exception p_Exception)
      {
        if (m_AldevelSettings.ParallelIndexingEnabled)
        {
          s_Logger.Error(String.Format("An error occurred while deleting document '{0}'.", p_IndexableUniqueId), p_Exception);
        }
        throw;
      }
      s_Logger.TraceExiting();
    }
    #endregion

    #region Methods

    /// <summary>
    /// Updates the documents.
    /// </summary>
    /// <param name="p_Context">The provider update context.</param>
    /// <param name="p_Indexable">The indexable.</param>
    /// <param name="p_IndexConfiguration">The index configuration.</param>
    protected void UpdateDocuments(IProviderUpdateContext p_Context, IIndexable p_Indexable, ProviderIndexConfiguration p_IndexConfiguration)
    {
      try
      {
        // Same lazy enumeration as Add, but each document replaces its existing index entry, using
        // a culture execution context built from the incoming indexable's culture.
        foreach (var document in GetDocumentsToIndex(p_Indexable, p_Context, p_IndexConfiguration as AldevelIndexConfiguration))
        {
          p_Context.UpdateDocument(document, null, new Sitecore.ContentSearch.CultureExecutionContext(p_Indexable.Culture));
        }
      }
      catch (Exception p_Exception)
      {
        if (m_AldevelSettings.ParallelIndexingEnabled)
        {
          s_Logger.Error(String.Format("An error occurred while updating document '{0}'.", p_Indexable.Id), p_Exception);
        }
        throw;
      }
    }

    /// <summary>
    /// Gets the documents to index.
    /// </summary>
    /// <param name="p_Indexable">The indexable.</param>
    /// <param name="p_Context">The context.</param>
    /// <param name="p_IndexConfiguration">The index configuration.</param>
    /// <returns>An enumerable of AldevelIndexableItem documents ready to be indexed.</returns>
    private IEnumerable<AldevelIndexableItem> GetDocumentsToIndex(IIndexable p_Indexable, IProviderUpdateContext p_Context, Framework.Configuration.AldevelIndexConfiguration p_IndexConfiguration)
    {
      // The translator and the property-store dates are read once, when enumeration starts, and
      // shared by every output item of this call.
      var lFieldNameTranslator = p_Context.Index.FieldNameTranslator as IFieldNameTranslator;
      var lPropertyStore = p_Context.Index.PropertyStore;
      var lIndexProperties = IndexDatabasePropertiesFactory.CreateIndexDatabaseProperties(lPropertyStore);

      // One incoming indexable can expand into zero or more output repository items;
      // RunAldevelPipeline swallows pipeline exceptions, so a failing pipeline does not stop this
      // method.
      var lItemProcessingArgs = RunItemProcessingPipeline(p_Indexable);;
      foreach (var lOutputRepositoryItem in lItemProcessingArgs.OutputItems)
      {
        IIndexableWrapper lIndexableWrapper = new IndexableWrapper(lOutputRepositoryItem);
        var lInboundArgs = new AldevelInboundFilterPipelineArgs(lIndexableWrapper, p_Context.Index);
        // The inbound filter reports through IsExcluded and ForceDeleteItem on the args; if the
        // pipeline throws, the flags keep whatever values they already had.
        RunAldevelPipeline(m_PipelineRunnerHandler, lInboundArgs);
        if (!lInboundArgs.IsExcluded)
        {
          if (m_DocumentFactory != null)
          {
            AldevelIndexableItem lIndexable;
            try
            {
              // Both property-store dates are formatted through ToIndexFormat before being handed
              // to the document factory.
              lIndexable = m_DocumentFactory.CreateIndexableItem(
              lOutputRepositoryItem,
              new PipelineArgsFactory(p_IndexConfiguration, lFieldNameTranslator),
              new PropertyStoreConfig
              {
                LastFieldsUpdateDate = lIndexProperties.GetDateValue("lastFieldsUpdateDate").ToIndexFormat(),
                LastRebuildDate = lIndexProperties.GetDateValue("lastRebuildDate").ToIndexFormat()
              });
            }
            catch (InvalidItemException p_Exception)
            {
              // Only InvalidItemException skips the output item and moves to the next one; any
              // other exception escapes the iterator to Add or UpdateDocuments.
              s_Logger.Error($"Item {p_Indexable.UniqueId} will be skipped because an exception occurred while processing it. {p_Exception.Message}", p_Exception);
              continue;
            }

            // The post-processing pipeline can replace or multiply the built document; only its
            // OutputAldevelItems are yielded, each after field conversion.
            var lItemOutputArgs = RunPostItemProcessingPipeline(p_Context, lOutputRepositoryItem, lIndexable);

            foreach (var lDocument in lItemOutputArgs.OutputAldevelItems)
            {
              RunFieldConverterPipeline(lDocument, p_Context.Index);
              yield return lDocument;
            }
          }
        }
        else
        {
          // An excluded item is deleted when either the filter asked for it or the index
          // configuration forces deletion of excluded items; otherwise it is dropped without a
          // delete.
          if (lInboundArgs.ForceDeleteItem || p_IndexConfiguration.ForceDeleteExcludedItems)
          {
            s_Logger.Info("The item {0} in the language {1} and version {2} is excluded and will be deleted.", lOutputRepositoryItem.Id, lIndexableWrapper.Item != null ? lIndexableWrapper.Item.Language.ToString() : "", lIndexableWrapper.Item != null ? lIndexableWrapper.Item.Version.Name : "");
            // The virtual Delete targets the incoming indexable by its unique id or id, not the
            // output repository item, and runs once per excluded output item.
            Delete(p_Indexable, p_Context);
          }
        }
      }
    }

    /// <summary>
    /// Runs the aldevel pipeline.
    /// </summary>
    /// <param name="p_PipelineRunnerHandler">The pipeline runner handler.</param>
    /// <param name="p_Args">The pipeline arguments.</param>
    private void RunAldevelPipeline(IPipelineRunnerHandler p_PipelineRunnerHandler, AbstractAldevelPipelineArgs p_Args)
    {
      // Central runner for every pipeline here: it logs the message and validity, then catches and
      // logs any exception instead of rethrowing, so one failing pipeline does not abort the rest
      // of the indexing.
      s_Logger.TraceEntering();
      try
      {
        p_PipelineRunnerHandler.RunPipeline(p_Args);
        s_Logger.Debug("args.Message : " + p_Args.Message);
        s_Logger.Debug(p_Args.IsValid ? "Pipeline Success" : "Pipeline Failure");
      }
      catch (Exception e)
      {
        s_Logger.Error("An exception occurred.", e);
      }
      s_Logger.TraceExiting();
    }

    /// <summary>
    /// Runs the field converter pipeline.
    /// </summary>
    /// <param name="p_Document">The document.</param>
    /// <param name="p_SearchIndex">The search index.</param>
    private void RunFieldConverterPipeline(AldevelIndexableItem p_Document, ISearchIndex p_SearchIndex)
    {
      // A null document or index throws here instead of being skipped.
      Precondition.NotNull(p_SearchIndex, () => p_SearchIndex);
      Precondition.NotNull(p_Document, () => p_Document);

      // If the index is not a Aldevel index, a null configuration is passed to the converter
      // pipeline.
      var lAldevelIndexConfiguration = p_SearchIndex.Configuration as AldevelIndexConfiguration;
      // May be null when the index's translator is not an IFieldNameTranslator; it is passed on
      // without a check.
      var lFieldNameTranslator = p_SearchIndex.FieldNameTranslator as IFieldNameTranslator;

      var lMetadata = new Dictionary<string, object>();
      // Each metadata entry gets its own converter pipeline run before being copied into a fresh
      // dictionary.
      foreach (var lFieldKvp in p_Document.Metadata)
      {
        RunAldevelPipeline(m_PipelineRunnerHandler, new AldevelFieldConverterPipelineArgs(lAldevelIndexConfiguration, lFieldNameTranslator, lFieldKvp.Key, lFieldKvp.Value));
        // The first value for a key is kept; later entries with the same key are logged and
        // dropped.
        if (!lMetadata.ContainsKey(lFieldKvp.Key))
        {
          lMetadata.Add(lFieldKvp.Key, lFieldKvp.Value);
        }
        else
        {
          s_Logger.Warn("Metadata with the name {0} already exists in the document {1}.", lFieldKvp.Key, p_Document.Title);
        }
      }

      // Replaces the document's metadata with the rebuilt dictionary, so after this call no key
      // appears twice.
      p_Document.Metadata = lMetadata;
    }

    /// <summary>
    /// Runs the item processing pipeline.
    /// </summary>
    /// <param name="lIndexableWrapper">The indexable wrapper</param>
    /// <returns>The aldevel pipeline args.</returns>
    private AldevelItemProcessingPipelineArgs RunItemProcessingPipeline(IIndexable lIndexableWrapper)
    {
      // The returned args still carry OutputItems when the pipeline failed, since
      // RunAldevelPipeline swallows exceptions.
      var lItemOutputArgs = new AldevelItemProcessingPipelineArgs(lIndexableWrapper);
      RunAldevelPipeline(m_PipelineRunnerHandler, lItemOutputArgs);

      return lItemOutputArgs;
    }

    /// <summary>
    /// Runs the post item processing pipeline.
    /// </summary>
    /// <param name="p_Context">The provider update context.</param>
    /// <param name="p_Indexable">The indexable object.</param>
    /// <param name="p_AldevelIndexableItem">The aldevel repository item object.</param>
    /// <returns>The aldevel post item processing pipeline args.</returns>
    private AldevelPostItemProcessingPipelineArgs RunPostItemProcessingPipeline(IProviderUpdateContext p_Context, IIndexable p_Indexable, AldevelIndexableItem p_AldevelIndexableItem)
    {
      // The index configuration is passed as is, without the AldevelIndexConfiguration cast used
      // on the document factory path.
      var lArgs = new AldevelPostItemProcessingPipelineArgs(p_Indexable, p_AldevelIndexableItem, p_Context.Index.Configuration);
      RunAldevelPipeline(m_PipelineRunnerHandler, lArgs);

      return lArgs;
    }
    #endregion
  }
}
