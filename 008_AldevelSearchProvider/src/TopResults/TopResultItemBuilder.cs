/*
 * Turns a Sitecore Top Result item into a Top Result DTO holding its database name, ID and
 * language, along with its document entries and queries. BuildTopResultItem fills the header
 * fields first, then appends the document entries and queries. Each linked document is looked up
 * in the Top Result's own database and language, matched to an index configuration and source
 * names, and given a URI by running the unique URI resolution pipeline. Five injected
 * collaborators do the parsing, index lookup, item lookup, pipeline runs and database access.
 */
using Aldevel.Framework;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.TopResults;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Pipelines;
using Aldevel.SearchProviderBase.TopResults;
using System.Reflection;
using CNL = Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.TopResults
{
  /// <summary>
  /// Holds only the injected collaborators set in the constructor, so BuildTopResultItem keeps no
  /// state between calls.
  /// </summary>
  class TopResultItemBuilder : ITopResultItemBuilder
  {
    #region Constructors

    /// <summary>
    /// Constructor for the <see cref="TopResultItemBuilder"/>.
    /// </summary>
    /// <param name="p_AldevelIndexFetcherUtilities">Aldevel index fetcher utilities.</param>
    /// <param name="p_TopResultsManagerUtilities">Top Results manager utilities.</param>
    /// <param name="p_IndexableWrapperFactory">Indexable wrapper factory.</param>
    /// <param name="p_PipelineRunnerHandler">Pipeline runner handler.</param>
    /// <param name="p_DatabaseUtilitiesFactory">Database Utilities Factory.</param>
    public TopResultItemBuilder(
      IAldevelIndexFetcherUtilities p_AldevelIndexFetcherUtilities,
      ITopResultsManagerUtilities p_TopResultsManagerUtilities,
      IIndexableWrapperFactory p_IndexableWrapperFactory,
      IPipelineRunnerHandler p_PipelineRunnerHandler,
      IDatabaseUtilitiesFactory p_DatabaseUtilitiesFactory)
    {
      CNL.Precondition.NotNull(p_AldevelIndexFetcherUtilities, () => p_AldevelIndexFetcherUtilities);
      CNL.Precondition.NotNull(p_TopResultsManagerUtilities, () => p_TopResultsManagerUtilities);
      CNL.Precondition.NotNull(p_IndexableWrapperFactory, () => p_IndexableWrapperFactory);
      CNL.Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
      CNL.Precondition.NotNull(p_DatabaseUtilitiesFactory, () => p_DatabaseUtilitiesFactory);

      m_AldevelIndexFetcherUtilities = p_AldevelIndexFetcherUtilities;
      m_Utilities = p_TopResultsManagerUtilities;
      m_IndexableWrapperFactory = p_IndexableWrapperFactory;
      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
      m_DatabaseUtilitiesFactory = p_DatabaseUtilitiesFactory;
    }

    #endregion

    #region ITopResultItemBuilder Implementation

    /// <summary>
    /// Converts a Sitecore top result to a Aldevel 
    /// top result item DTO.
    /// </summary>
    /// <param name="p_SitecoreTopResult">The sitecore top result.</param>
    /// <returns>The Aldevel top result item.</returns>
    public TopResultItem BuildTopResultItem(IItem p_SitecoreTopResult)
    {
      s_Logger.TraceEntering(nameof(BuildTopResultItem));
      CNL.Precondition.NotNull(p_SitecoreTopResult, () => p_SitecoreTopResult);
      // The item's database must be set, because its name goes into the DTO and it is used to
      // resolve the linked documents.
      CNL.Precondition.NotNull(p_SitecoreTopResult.Database, () => p_SitecoreTopResult.Database);

      IDatabaseWrapper topResultLocatedItemDb = p_SitecoreTopResult.Database;
      TopResultItem topResultItemDTO = new TopResultItem
      {
        DatabaseName = topResultLocatedItemDb.Name,
        ItemId = p_SitecoreTopResult.ID,
        Language = p_SitecoreTopResult.Language
      };

      // Documents are appended before queries; neither step reads what the other writes.
      AppendTopResultDocumentItems(topResultItemDTO, p_SitecoreTopResult);
      AppendTopResultQueries(topResultItemDTO, p_SitecoreTopResult);

      s_Logger.TraceExiting(nameof(BuildTopResultItem));
      return topResultItemDTO;
    }

    #endregion

    #region Private members

    private void AppendTopResultDocumentItems(TopResultItem p_TopResultItem, IItem p_SitecoreTopResult)
    {
      s_Logger.Trace("Parsing top result document item IDs.");
      string itemsField = p_SitecoreTopResult.GetFieldValue("TopResultDocuments");
      // Splitting the raw field into IDs is left to the Top Results utilities; how the field is
      // formatted is decided there.
      var parsedDocumentItemIds = m_Utilities.ParseTopResultDocumentItemIds(itemsField);

      // Lookups use the Top Result's own database rather than the context database.
      var databaseUtilities = m_DatabaseUtilitiesFactory.GetUtilities(p_SitecoreTopResult.Database);
      foreach (var documentItemId in parsedDocumentItemIds)
      {
        // Each ID is looked up in the Top Result's language, and IDs with no item in that language
        // are skipped.
        IItem documentItem = databaseUtilities.GetItemOrDefault(documentItemId, p_SitecoreTopResult.Language);
        if (documentItem != null)
        {
          p_TopResultItem.DocumentItems.Add(BuildTopResultDocumentItem(documentItem));
        }
      }
    }

    private void AppendTopResultQueries(TopResultItem p_TopResultItem, IItem p_SitecoreTopResult)
    {
      s_Logger.Trace("Parsing top result queries.");
      string queries = p_SitecoreTopResult.GetFieldValue("TopResultQueries");
      var parsedQueries = m_Utilities.ParseTopResultQueries(queries);
      // A null parse result leaves Queries unchanged instead of failing in AddRange.
      if (parsedQueries != null)
      {
        p_TopResultItem.Queries.AddRange(parsedQueries);
      }
    }

    private TopResultDocumentItem BuildTopResultDocumentItem(IItem p_DocumentItem)
    {
      s_Logger.TraceEntering(nameof(BuildTopResultDocumentItem));
      TopResultDocumentItem topResultDocumentItemDTO = null;
      // The document item is turned into an indexable so the fetcher utilities can find which
      // index and source it belongs to.
      var indexable = p_DocumentItem.ToIndexable();
      var indexNamesBuilder = m_AldevelIndexFetcherUtilities.GetIndexNamesBuilderForIndexable(indexable);
      var configuration = m_AldevelIndexFetcherUtilities.GetIndexConfigurationForIndexable(indexable);

      // Without a names builder no DTO is built and the method returns null.
      if (indexNamesBuilder != null)
      {
        topResultDocumentItemDTO = new TopResultDocumentItem
        {
          CollectionName = configuration.CollectionName,
          SourceHashCode = indexNamesBuilder.BuildHashedSourceName(),
          SourceName = indexNamesBuilder.BuildSourceName(),
          Uri = GetDocumentItemUri(p_DocumentItem)
        };
      }

      s_Logger.TraceExiting(nameof(BuildTopResultDocumentItem));
      return topResultDocumentItemDTO;
    }

    private string GetDocumentItemUri(IItem p_DocumentItem)
    {
      AldevelResolveItemUniqueUriArgs resolveItemUniqueUriPipelineArgs
        = new AldevelResolveItemUniqueUriArgs(m_IndexableWrapperFactory.GetIndexableWrapper(p_DocumentItem))
        {
          TargetSpecificVersion = false
        };
      m_PipelineRunnerHandler.RunPipeline(resolveItemUniqueUriPipelineArgs);
      // The pipeline writes its answer back into the arguments object, so the URI is read from
      // there after the run.
      return resolveItemUniqueUriPipelineArgs.ResolvedItemUri;
    }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    private readonly IAldevelIndexFetcherUtilities m_AldevelIndexFetcherUtilities;
    /// <summary>
    /// Provides the parsing of the documents and queries fields.
    /// </summary>
    private readonly ITopResultsManagerUtilities m_Utilities;
    private readonly IIndexableWrapperFactory m_IndexableWrapperFactory;
    private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
    private readonly IDatabaseUtilitiesFactory m_DatabaseUtilitiesFactory;

    #endregion
  }
}
