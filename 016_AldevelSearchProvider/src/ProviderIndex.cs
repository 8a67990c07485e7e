/*
 * Adapts an Aldevel search back end to Sitecore's content search index contract. Most members
 * forward to an IProviderIndexBase, which holds the name, configuration, crawlers, schema,
 * operations and communication objects. A summary object reports the index summary and, in the
 * main constructor, its statistics. The rebuild, refresh, update and delete work of each entry
 * point runs inside TryPerformIndexingOperation. That guard checks the configuration, Sitecore's
 * start rules and whether any crawler has pending items. The work then asks CreateUpdateContext
 * for a context, which re-runs Initialize, and hands per-crawler callbacks to the index base.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.SearchService;
using Aldevel.SearchProvider.Documents.BinaryDataPropertiesWriter;
using Sitecore;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Maintenance.Strategies;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.Indexing;
using Aldevel.SearchProvider.Exceptions;
using Aldevel.SearchProvider.Utils;
using Sitecore.ContentSearch.Security;
using Sitecore.ContentSearch.Sharding;
using Aldevel.SearchProvider81u0;
using Sitecore.ContentSearch.Pipelines.GetContextIndex;
using Aldevel.SearchProvider.Items;
using IndexableInfoWrapper = Aldevel.SearchProvider.Items.IndexableInfoWrapper;
#endregion

namespace Aldevel.SearchProvider
{
  public class ProviderIndex : AbstractSearchIndex, IProviderIndex, ISearchServiceProvider, IIndexCrawling, IIndexStatisticsProvider, IContextIndexRankable
  {
    #region Class Methods

    /// <summary>
    /// Runs once before first use of the type. It sets up the shared logger and registers a handler
    /// for IProviderUpdateContext on the shared object factory. The public constructors pass that
    /// same factory on, so CreateUpdateContext can build update contexts through it.
    /// </summary>
    static ProviderIndex()
    {
      s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      ObjectFactory.Current.RegisterTypeHandler<IProviderUpdateContext>(new ProviderUpdateContextTypeHandler());
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Uses no group, the default operations factory and the shared object factory.
    /// </summary>
    public ProviderIndex(string p_Name)
      : this(p_Name, null)
    {
    }

    public ProviderIndex(string p_Name, string p_Group)
      : this(p_Name, p_Group, new AldevelIndexOperationsFactory())
    {
    }

    public ProviderIndex(string p_Name, string p_Group, IAldevelIndexOperationsFactory p_IndexOperationsFactory)
    : this(p_Name, p_Group, p_IndexOperationsFactory, ObjectFactory.Current)
    {
    }

    /// <summary>
    /// Builds the index around an existing base, summary and statistics provider. No group is
    /// passed to the Sitecore base class, and no object factory is stored.
    /// </summary>
    internal ProviderIndex(IProviderIndexBase p_IndexBase, ISearchIndexSummary p_SearchIndexSummary, IIndexStatisticsProvider p_IndexStatisticsProvider)
    : base(null)
    {
      s_Logger.TraceEntering("ProviderIndex");

      Precondition.NotNull(p_IndexBase, () => p_IndexBase);
      Precondition.NotNull(p_SearchIndexSummary, () => p_SearchIndexSummary);
      Precondition.NotNull(p_IndexStatisticsProvider, () => p_IndexStatisticsProvider);

      m_IndexBase = p_IndexBase;
      m_Summary = p_SearchIndexSummary;
      m_IndexStatisticsProvider = p_IndexStatisticsProvider;

      s_Logger.TraceExiting("ProviderIndex");
    }

    /// <summary>
    /// Main construction path. It builds a ProviderIndexBase that checks security by default and
    /// shares this index's Crawlers collection, so crawlers added through Sitecore configuration
    /// are the ones the base drives.
    /// </summary>
    internal ProviderIndex(string p_Name, string p_Group, IAldevelIndexOperationsFactory p_IndexOperationsFactory, IObjectFactory p_ObjectFactory)
    : base(p_Group)
    {
      s_Logger.TraceEntering("ProviderIndex(string, string, IAldevelIndexOperationsFactory, IObjectFactory)");

      Precondition.NotEmpty(p_Name, () => p_Name);
      Precondition.NotNull(p_IndexOperationsFactory, () => p_IndexOperationsFactory);
      Precondition.NotNull(p_ObjectFactory, () => p_ObjectFactory);

      // The object initializer runs after ProviderIndexBase's constructor, so Crawlers is assigned
      // only once that constructor has finished.
      m_IndexBase = new ProviderIndexBase(p_Name, p_IndexOperationsFactory, SearchSecurityOptions.EnableSecurityCheck)
      {
        Crawlers = this.Crawlers
      };

      // A single SearchIndexSummary81u0 fills both roles. Summary and GetIndexStatistics therefore
      // read from the same object, which is built over the same index base.
      var summary = new SearchIndexSummary81u0(m_IndexBase);

      m_Summary = summary;
      m_IndexStatisticsProvider = summary;
      m_ObjectFactory = p_ObjectFactory;

      s_Logger.TraceExiting("ProviderIndex(string, string, IAldevelIndexOperationsFactory, IObjectFactory)");
    }

    /// <summary>
    /// The summary must also implement IIndexStatisticsProvider. Otherwise the "as" cast yields
    /// null, and the not-null precondition in the chained constructor rejects it.
    /// </summary>
    public ProviderIndex(IProviderIndexBase p_IndexBase, ISearchIndexSummary p_SearchIndexSummary)
      : this(p_IndexBase, p_SearchIndexSummary, ObjectFactory.Current, p_SearchIndexSummary as IIndexStatisticsProvider)
    {
    }

    internal ProviderIndex(IProviderIndexBase p_IndexBase, ISearchIndexSummary p_SearchIndexSummary, IObjectFactory p_ObjectFactory, IIndexStatisticsProvider p_IndexStatisticsProvider)
      : base(null)
    {
      s_Logger.TraceEntering("ProviderIndex(IProviderIndexBase, ISearchIndexSummary, IObjectFactory)");

      Precondition.NotNull(p_IndexBase, () => p_IndexBase);
      Precondition.NotNull(p_SearchIndexSummary, () => p_SearchIndexSummary);
      Precondition.NotNull(p_ObjectFactory, () => p_ObjectFactory);
      Precondition.NotNull(p_IndexStatisticsProvider, () => p_IndexStatisticsProvider);

      m_IndexBase = p_IndexBase;
      m_Summary = p_SearchIndexSummary;
      m_ObjectFactory = p_ObjectFactory;
      m_IndexStatisticsProvider = p_IndexStatisticsProvider;

      s_Logger.TraceExiting("ProviderIndex(IProviderIndexBase, ISearchIndexSummary, IObjectFactory)");
    }

    #endregion

    #region Instance Methods

    /// <summary>
    /// The strategy is initialized against this index before the base records it. If Initialize
    /// throws, the strategy is never added. Any exception is logged and rethrown unchanged.
    /// </summary>
    public override void AddStrategy(IIndexUpdateStrategy p_Strategy)
    {
      s_Logger.TraceEntering("AddStrategy");

      Precondition.NotNull(p_Strategy, () => p_Strategy);

      try
      {
        p_Strategy.Initialize(this);
        m_IndexBase.AddStrategy(p_Strategy);
      }

      catch (Exception ex)
      {
        s_Logger.Error("An error occurred while adding a strategy", ex);
        throw;
      }

      s_Logger.TraceExiting("AddStrategy");
    }

    /// <summary>
    /// Cleans the Index by deleting items that are older than the rebuild point.
    /// </summary>
    /// <param name="p_CleanupDate"> The cutoff date for deleting items from the index. </param>
    public void CleanIndex(DateTime p_CleanupDate)
    {
      // Deletion of entries older than the cutoff is left wholly to the index base. Unlike the
      // rebuild and update paths, it does not go through the DisableSourceCreation guard.
      s_Logger.TraceEntering("CleanIndex");

      Precondition.NotNull(p_CleanupDate, () => p_CleanupDate);

      m_IndexBase.CleanIndex(p_CleanupDate);

      s_Logger.TraceExiting("CleanIndex");
    }

    public override IProviderDeleteContext CreateDeleteContext()
    {
      s_Logger.TraceEntering("CreateDeleteContext");
      s_Logger.TraceExiting("CreateDeleteContext");
      return null;
    }

    /// <summary>
    /// Search contexts are not created by this index. Every call throws
    /// DeprecatedContentSearchException, whatever security option is passed.
    /// </summary>
    public override IProviderSearchContext CreateSearchContext(SearchSecurityOptions p_SearchSecurityOptions = SearchSecurityOptions.EnableSecurityCheck)
    {
      throw new DeprecatedContentSearchException();
    }

    /// <summary>
    /// Calls Initialize on every call, so configuration and source name changes are re-applied
    /// before each operation. A new context is built from this index and the base's communication
    /// object. It also replaces the one kept in m_UpdateContext.
    /// </summary>
    public override IProviderUpdateContext CreateUpdateContext()
    {
      s_Logger.TraceEntering("CreateUpdateContext");

      Initialize();

      m_UpdateContext = m_ObjectFactory.CreateInstance<IProviderUpdateContext>(this, m_IndexBase.IndexCommunication);

      s_Logger.TraceExiting("CreateUpdateContext");

      return m_UpdateContext;
    }

    public override void Delete(IIndexableUniqueId p_IndexableUniqueId, IndexingOptions p_IndexingOptions)
    {
      s_Logger.TraceEntering("Delete");

      Precondition.NotNull(p_IndexableUniqueId, () => p_IndexableUniqueId);
      Precondition.NotNull(p_IndexingOptions, () => p_IndexingOptions);

      // The update context is created inside the guarded action. When the guard skips the work, no
      // context is created and Initialize is not re-run.
      TryPerformIndexingOperation(p_IndexingOptions, () =>
      {
        m_IndexBase.Delete(p_IndexableUniqueId, p_IndexingOptions, CreateUpdateContext());
      });

      s_Logger.TraceExiting("Delete");
    }

    public override void Delete(IIndexableUniqueId p_IndexableUniqueId)
    {
      s_Logger.TraceEntering("Delete");

      Precondition.NotNull(p_IndexableUniqueId, () => p_IndexableUniqueId);

      // Same as the overload above, with IndexingOptions.Default.
      TryPerformIndexingOperation(IndexingOptions.Default, () =>
      {
        m_IndexBase.Delete(p_IndexableUniqueId, IndexingOptions.Default, CreateUpdateContext());
      });

      s_Logger.TraceExiting("Delete");
    }

    public override void Delete(IIndexableId p_IndexableId, IndexingOptions p_IndexingOptions)
    {
      s_Logger.TraceEntering("Delete");

      Precondition.NotNull(p_IndexableId, () => p_IndexableId);
      Precondition.NotNull(p_IndexingOptions, () => p_IndexingOptions);

      // Deletion by item id rather than unique id; otherwise the same guarded path.
      TryPerformIndexingOperation(p_IndexingOptions, () =>
      {
        m_IndexBase.Delete(p_IndexableId, p_IndexingOptions, CreateUpdateContext());
      });

      s_Logger.TraceExiting("Delete");
    }

    public override void Delete(IIndexableId p_IndexableId)
    {
      s_Logger.TraceEntering("Delete");

      Precondition.NotNull(p_IndexableId, () => p_IndexableId);

      TryPerformIndexingOperation(IndexingOptions.Default, () =>
      {
        m_IndexBase.Delete(p_IndexableId, IndexingOptions.Default, CreateUpdateContext());
      });

      s_Logger.TraceExiting("Delete");
    }

    /// <summary>
    /// Forwards straight to the base, with no guard and no logging.
    /// </summary>
    public void InitializeCache()
    {
      m_IndexBase.InitializeCache();
    }

    public IEnumerable<string> GetAssociatedDatabaseNames()
    {
      return m_IndexBase.GetAssociatedDatabaseNames();
    }

    public IEnumerable<IProviderCrawler> GetCrawlers()
    {
      // Returns the base's crawler list. In the main constructor this is the same collection as
      // this index's Crawlers.
      return m_IndexBase.Crawlers;
    }

    public IndexStatistics GetIndexStatistics()
    {
      return m_IndexStatisticsProvider.GetIndexStatistics();
    }

    public void SynchronizeIndexConfiguration()
    {
      m_IndexBase.SynchronizeIndexConfiguration();
    }

    /// <summary>
    /// SourceName is copied to the base before base initialization so that the base can use it. An
    /// existing DocumentTypeMapper is kept. A default one bound to this index is created only when
    /// the base has none after initializing.
    /// </summary>
    public override void Initialize()
    {
      s_Logger.TraceEntering("Initialize");

      m_IndexBase.SourceName = SourceName;
      m_IndexBase.Initialize();
      m_IndexBase.DocumentTypeMapper = m_IndexBase.DocumentTypeMapper ?? new DocumentTypeMapper(this);

      var aldevelConfiguration = Configuration as AldevelIndexConfiguration;

      if (aldevelConfiguration != null)
      {
        // Gives the Aldevel configuration a back-reference to this index. Other configuration
        // types are left as they are.
        aldevelConfiguration.SearchIndex = this;
      }

      // Lets Sitecore initialize the configuration and crawlers that need a reference to the
      // index. ShardingStrategy is always null here.
      InitializeSearchIndexInitializables(Configuration, Crawlers, ShardingStrategy);

      // Sets the Sitecore base class flag that IsInitialized reports.
      initialized = true;

      s_Logger.TraceExiting("Initialize");
    }

    /// <summary>
    /// Sitecore's rebuild hook. A single update context is shared by all crawlers of the rebuild.
    /// The cancellation token reaches each crawler's RebuildFromRoot, so a crawl can stop early.
    /// </summary>
    protected override void PerformRebuild(IndexingOptions p_IndexingOptions, CancellationToken p_CancellationToken)
    {
      s_Logger.TraceEntering("PerformRebuild");

      Precondition.NotNull(p_IndexingOptions, () => p_IndexingOptions);
      Precondition.NotNull(p_CancellationToken, () => p_CancellationToken);

      TryPerformIndexingOperation(p_IndexingOptions, () =>
      {
        IProviderUpdateContext context = CreateUpdateContext();

        // The lambda captures context, so every crawler the base passes in writes into the same
        // update context.
        m_IndexBase.Rebuild(p_IndexingOptions, context, crawler =>
                                                        {
                                                          crawler.RebuildFromRoot(context, p_IndexingOptions, p_CancellationToken);
                                                        });
      });

      s_Logger.TraceExiting("PerformRebuild");
    }

    /// <summary>
    /// Sitecore's refresh hook. Each crawler refreshes from the given starting indexable, in one
    /// shared context, with cancellation support.
    /// </summary>
    protected override void PerformRefresh(IIndexable p_IndexableStartingPoint, IndexingOptions p_IndexingOptions, CancellationToken p_CancellationToken)
    {
      s_Logger.TraceEntering("PerformRefresh");

      Precondition.NotNull(p_IndexableStartingPoint, () => p_IndexableStartingPoint);
      Precondition.NotNull(p_IndexingOptions, () => p_IndexingOptions);
      Precondition.NotNull(p_CancellationToken, () => p_CancellationToken);

      TryPerformIndexingOperation(p_IndexingOptions, () =>
      {
        IProviderUpdateContext context = CreateUpdateContext();
        m_IndexBase.Refresh(p_IndexableStartingPoint, p_IndexingOptions, context, crawler =>
                                                                                 {
                                                                                   crawler.RefreshFromRoot(context, p_IndexableStartingPoint, p_IndexingOptions, p_CancellationToken);
                                                                                 });
      });

      s_Logger.TraceExiting("PerformRefresh");
    }

    /// <summary>
    /// Same as PerformRebuild, but without a cancellation token, so crawlers run to completion.
    /// </summary>
    public override void Rebuild(IndexingOptions p_IndexingOptions)
    {
      s_Logger.TraceEntering("Rebuild");

      Precondition.NotNull(p_IndexingOptions, () => p_IndexingOptions);

      TryPerformIndexingOperation(p_IndexingOptions, () =>
      {
        IProviderUpdateContext context = CreateUpdateContext();

        m_IndexBase.Rebuild(p_IndexingOptions, context, crawler =>
                                                        {
                                                          crawler.RebuildFromRoot(context, p_IndexingOptions);
                                                        });
      });

      s_Logger.TraceExiting("Rebuild");
    }

    /// <summary>
    /// Rebuild with IndexingOptions.Default and no cancellation.
    /// </summary>
    public override void Rebuild()
    {
      s_Logger.TraceEntering("Rebuild");

      TryPerformIndexingOperation(IndexingOptions.Default, () =>
      {
        IProviderUpdateContext context = CreateUpdateContext();

        m_IndexBase.Rebuild(IndexingOptions.Default, context, crawler =>
                                                              {
                                                                crawler.RebuildFromRoot(context, IndexingOptions.Default);
                                                              });
      });

      s_Logger.TraceExiting("Rebuild");
    }

    /// <summary>
    /// Refresh below the given starting point, with no cancellation token.
    /// </summary>
    public override void Refresh(IIndexable p_IndexableStartingPoint, IndexingOptions p_IndexingOptions)
    {
      s_Logger.TraceEntering("Refresh");

      Precondition.NotNull(p_IndexableStartingPoint, () => p_IndexableStartingPoint);
      Precondition.NotNull(p_IndexingOptions, () => p_IndexingOptions);

      TryPerformIndexingOperation(p_IndexingOptions, () =>
      {
        IProviderUpdateContext context = CreateUpdateContext();
        m_IndexBase.Refresh(p_IndexableStartingPoint, p_IndexingOptions, context, crawler =>
                                                                                 {
                                                                                   crawler.RefreshFromRoot(context, p_IndexableStartingPoint, p_IndexingOptions);
                                                                                 });
      });

      s_Logger.TraceExiting("Refresh");
    }

    /// <summary>
    /// Uses IndexingOptions.Default. Unlike the overload above, it has no null check on the
    /// starting point.
    /// </summary>
    public override void Refresh(IIndexable p_IndexableStartingPoint)
    {
      s_Logger.TraceEntering("Refresh");

      TryPerformIndexingOperation(IndexingOptions.Default, () =>
      {
        IProviderUpdateContext context = CreateUpdateContext();
        m_IndexBase.Refresh(p_IndexableStartingPoint, IndexingOptions.Default, context, crawler =>
                                                                                        {
                                                                                          crawler.RefreshFromRoot(context, p_IndexableStartingPoint, IndexingOptions.Default);
                                                                                        });
      });

      s_Logger.TraceExiting("Refresh");
    }

    /// <summary>
    /// Forwards to the base without the DisableSourceCreation guard.
    /// </summary>
    public override void Reset()
    {
      s_Logger.TraceEntering("Reset");
      m_IndexBase.Reset();
      s_Logger.TraceExiting("Reset");
    }

    /// <summary>
    /// The update context is created before the guard, so Initialize runs even when the guard then
    /// skips the update. The base supplies the per-crawler action that updates each unique id with
    /// these options.
    /// </summary>
    public override void Update(IEnumerable<IIndexableUniqueId> p_IndexableUniqueIds, IndexingOptions p_IndexingOptions)
    {
      s_Logger.TraceEntering("Update");

      Precondition.NotNull(p_IndexableUniqueIds, () => p_IndexableUniqueIds);
      Precondition.NotNull(p_IndexingOptions, () => p_IndexingOptions);

      IProviderUpdateContext updateContext = CreateUpdateContext();

      TryPerformIndexingOperation(p_IndexingOptions, () =>
      {
        m_IndexBase.Update(p_IndexableUniqueIds, updateContext, m_IndexBase.GetBuildCrawlerActionOnUniqueIdDelegate(updateContext, p_IndexingOptions));
      });

      s_Logger.TraceExiting("Update");
    }

    public override void Update(IEnumerable<IIndexableUniqueId> p_IndexableUniqueIds)
    {
      s_Logger.TraceEntering("Update");

      // Delegates to the overload above with IndexingOptions.Default; the trace entries are
      // nested.
      Update(p_IndexableUniqueIds, IndexingOptions.Default);

      s_Logger.TraceExiting("Update");
    }

    /// <summary>
    /// Each IndexableInfo is wrapped lazily: Select is deferred, so wrappers are made only as the
    /// base enumerates indexableInfos. If it enumerates twice, new wrappers are made each time.
    /// </summary>
    public override void Update(IEnumerable<IndexableInfo> p_IndexableInfo)
    {
      s_Logger.TraceEntering("Update");

      Precondition.NotNull(p_IndexableInfo, () => p_IndexableInfo);

      IProviderUpdateContext updateContext = CreateUpdateContext();

      var indexableInfos = p_IndexableInfo.Select(indexableInfo => new IndexableInfoWrapper(indexableInfo));

      TryPerformIndexingOperation(IndexingOptions.Default, () =>
      {
        // The timestamp callback copies each reported timestamp into Summary.LastUpdatedTimestamp.
        // Each info gets a crawler action from GetBuildCrawlerActionOnIndexableInfoDelegate.
        m_IndexBase.Update(indexableInfos, updateContext, timestamp =>
                                                          {
                                                            Summary.LastUpdatedTimestamp = timestamp;
                                                          },
                                                          GetBuildCrawlerActionOnIndexableInfoDelegate(IndexingOptions.Default, updateContext));
      });

      s_Logger.TraceExiting("Update");
    }

    public override void Update(IIndexableUniqueId p_IndexableUniqueId, IndexingOptions p_IndexingOptions)
    {
      s_Logger.TraceEntering("Update");

      Precondition.NotNull(p_IndexableUniqueId, () => p_IndexableUniqueId);
      Precondition.NotNull(p_IndexingOptions, () => p_IndexingOptions);

      IProviderUpdateContext updateContext = CreateUpdateContext();

      TryPerformIndexingOperation(p_IndexingOptions, () =>
      {
        // Single-id update. The base builds the crawler delegate for this one unique id, and the
        // base's Update runs it inside the context.
        m_IndexBase.Update(updateContext, m_IndexBase.GetBaseCrawlerUpdateDelegate(updateContext, p_IndexableUniqueId, p_IndexingOptions));
      });

      s_Logger.TraceExiting("Update");
    }

    public override void Update(IIndexableUniqueId p_IndexableUniqueId)
    {
      s_Logger.TraceEntering("Update");

      Update(p_IndexableUniqueId, IndexingOptions.Default);

      s_Logger.TraceExiting("Update");
    }

    /// <summary>
    /// Lets subclasses replace the base's field fetcher factory; null is rejected.
    /// </summary>
    protected void SetFieldFetcherFactory(IFieldFetcherFactory p_FieldFetcherFactory)
    {
      Precondition.NotNull(p_FieldFetcherFactory, () => p_FieldFetcherFactory);

      m_IndexBase.FieldFetcherFactory = p_FieldFetcherFactory;
    }

    /// <summary>
    /// Returns int.MaxValue for every indexable, whatever the argument, as this index's rank in
    /// Sitecore's context index selection.
    /// </summary>
    int IContextIndexRankable.GetContextIndexRanking(IIndexable p_Indexable)
    {
      return int.MaxValue;
    }

    private void TryPerformIndexingOperation(IndexingOptions p_IndexingOptions, Action p_Action)
    {
      // Every indexing entry point goes through this guard. When the configuration disables source
      // creation, rebuild, refresh, update and delete all return without doing anything. The cast
      // throws InvalidCastException if Configuration is not a AldevelIndexConfiguration, so
      // another configuration type cannot be used with this index.
      if (((AldevelIndexConfiguration)this.Configuration).DisableSourceCreation)
        return;

      // ShouldStartIndexing is the Sitecore base class check for these options. Any stops at the
      // first crawler that reports items to index. With no crawlers, or none with items, the
      // action is skipped. When it does run, it runs synchronously on the caller's thread.
      if (base.ShouldStartIndexing(p_IndexingOptions) && Crawlers.Any(crawler => crawler.HasItemsToIndex()))
        p_Action.Invoke();
    }

    /// <summary>
    /// Returns a factory that, for each indexable info, yields a crawler action bound to the same
    /// context and options.
    /// </summary>
    private Func<IIndexableInfo, Action<IProviderCrawler>> GetBuildCrawlerActionOnIndexableInfoDelegate(IndexingOptions p_IndexingOptions, IProviderUpdateContext p_Context)
    {
      return indexableInfo => GetOperationContextCrawlerUpdateDelegate(p_Context, indexableInfo, p_IndexingOptions);
    }

    /// <summary>
    /// Crawlers that implement IProviderCrawlerEx receive an operation context built from the info
    /// by IndexEntryOperationContextFactory. Other crawlers fall back to the plain Update, with the
    /// unique id and options only.
    /// </summary>
    private Action<IProviderCrawler> GetOperationContextCrawlerUpdateDelegate(IProviderUpdateContext p_Context, IIndexableInfo p_IndexableInfo, IndexingOptions p_IndexingOptions)
    {
      return crawler =>
        {
          var operationContextCrawler = crawler as IProviderCrawlerEx;

          if (operationContextCrawler != null)
          {
            // IndexEntryOperationContextFactory is read when the action runs, not when it is
            // built. A factory set in between is the one used.
            operationContextCrawler.Update(p_Context, p_IndexableInfo.IndexableUniqueId, IndexEntryOperationContextFactory.GetOperationContext(p_IndexableInfo), p_IndexingOptions);
          }

          else
          {
            crawler.Update(p_Context, p_IndexableInfo.IndexableUniqueId, p_IndexingOptions);
          }
        };
    }

    /// <summary> Retrieves or creates the search session for the user. </summary>
    /// <param name="p_Username"> Username of the user associated with the search session.</param>
    /// <returns></returns>
    public IClientSessionWrapper GetSearchSession(string p_Username)
    {
      // The username must be non-empty. Creating or reusing the session is left to the base.
      Precondition.NotEmpty(p_Username, () => p_Username);
      return m_IndexBase.GetSearchSession(p_Username);
    }

    /// <summary>
    /// Determines if any of the crawlers attached to the index should index the item.
    /// </summary>
    /// <param name="p_Item"> Item to be indexed. </param>
    public bool ShouldCrawlItem(IItem p_Item)
    {
      Precondition.NotNull(p_Item, () => p_Item);
      // True when at least one crawler does not exclude the item. With no crawlers the result is
      // false. The item is converted to an indexable again for each crawler checked.
      return Crawlers.Any(crawler => !crawler.IsExcludedFromIndex(p_Item.ToIndexable()));
    }

    #endregion

    #region Instance Fields
    /// <summary>
    /// Most index behaviour and state is held here; set once in every constructor.
    /// </summary>
    private readonly IProviderIndexBase m_IndexBase;
    private readonly ISearchIndexSummary m_Summary;
    /// <summary>
    /// Source of GetIndexStatistics; in the main constructor it is the same object as m_Summary.
    /// </summary>
    private readonly IIndexStatisticsProvider m_IndexStatisticsProvider;
    private static readonly ILogger s_Logger;
    /// <summary>
    /// Holds the context most recently made by CreateUpdateContext; each call overwrites it.
    /// </summary>
    private IProviderUpdateContext m_UpdateContext;
    /// <summary>
    /// Backing field for IndexEntryOperationContextFactory; null until the getter builds one or a
    /// value is set.
    /// </summary>
    private IIndexEntryOperationContextFactory m_IndexEntryOperationContextFactory;
    /// <summary>
    /// Used by CreateUpdateContext to build update contexts; left unset by the three-argument
    /// internal constructor.
    /// </summary>
    private readonly IObjectFactory m_ObjectFactory;
    #endregion

    #region Instance Properties

    public IBinaryDataPropertiesWriter BinaryDataPropertiesWriter
    {
      get
      {
        return m_IndexBase.BinaryDataPropertiesWriter;
      }

      set
      {
        m_IndexBase.BinaryDataPropertiesWriter = value;
      }
    }

    public IIndexCommunication IndexCommunication
    {
      get
      {
        return m_IndexBase.IndexCommunication;
      }
    }

    /// <summary>
    /// Configuration lives in the base. The guard in TryPerformIndexingOperation casts it to
    /// AldevelIndexConfiguration on every indexing call.
    /// </summary>
    public override ProviderIndexConfiguration Configuration
    {
      get
      {
        return m_IndexBase.Configuration;
      }

      set
      {
        m_IndexBase.Configuration = value;
      }
    }

    public string Database
    {
      // Resolved by the base on each read; nothing is cached here.
      get { return m_IndexBase.GetAssociatedDatabaseName(); }
    }

    /// <summary>
    /// Plain auto-properties stored on this object, not forwarded to the base.
    /// </summary>
    public override bool EnableItemLanguageFallback { get; set; }
    public override bool EnableFieldLanguageFallback { get; set; }

    public override Sitecore.ContentSearch.AbstractFieldNameTranslator FieldNameTranslator
    {
      get
      {
        return m_IndexBase.FieldNameTranslator;
      }

      set
      {
        m_IndexBase.FieldNameTranslator = value;
      }
    }

    public IIndexEntryOperationContextFactory IndexEntryOperationContextFactory
    {
      get
      {
        // Created on first read with a SitecoreVersionResolver if none was set. Setting null makes
        // the next read build a fresh default.
        return m_IndexEntryOperationContextFactory ?? (m_IndexEntryOperationContextFactory = new IndexEntryOperationContextFactory(new SitecoreVersionResolver()));
      }

      set
      {
        m_IndexEntryOperationContextFactory = value;
      }
    }

    public IIndexDocumentPropertyMapper<QueryResult> DocumentTypeMapper
    {
      get { return m_IndexBase.DocumentTypeMapper; }
    }

    public bool IsInitialized
    {
      // Reflects the base class flag set at the end of Initialize.
      get { return initialized; }
    }

    public IIndexNamesBuilder IndexNamesBuilder
    {
      get
      {
        return m_IndexBase.IndexNamesBuilder;
      }
    }

    /// <summary>
    /// Always false, matching the null sharding strategy and empty shard list below.
    /// </summary>
    public override bool IsSharded
    {
      get
      {
        return false;
      }
    }

    public override string Name
    {
      get
      {
        return m_IndexBase.Name;
      }
    }

    public override IIndexOperations Operations
    {
      get
      {
        return m_IndexBase.Operations;
      }
    }

    public override ISearchIndexSchema Schema
    {
      get
      {
        return m_IndexBase.Schema;
      }
    }

    public override Sitecore.ContentSearch.Sharding.IShardingStrategy ShardingStrategy
    {
      // We do not provide any specific sharding strategy at this time
      get { return null; }
      // Assigned values are discarded, so configuration cannot attach a sharding strategy.
      set { }
    }

    public override IShardFactory ShardFactory
    {
      // We do not provide any specific sharding strategy at this time
      get { return null; }
    }

    public override IEnumerable<Shard> Shards
    {
      // We do not provide any specific sharding strategy at this time
      get { return Enumerable.Empty<Shard>(); }
    }

    /// <summary>
    /// Stored here and copied to the base each time Initialize runs; changes take effect on the
    /// next Initialize or CreateUpdateContext.
    /// </summary>
    public string SourceName { get; set; }

    public override ISearchIndexSummary Summary
    {
      get
      {
        return m_Summary;
      }
    }
    /// <summary>
    /// The property store lives in the base; reads and writes pass straight through.
    /// </summary>
    public override Sitecore.ContentSearch.Maintenance.IIndexPropertyStore PropertyStore
    {
      get
      {
        return m_IndexBase.PropertyStore;
      }
      set
      {
        m_IndexBase.PropertyStore = value;
      }
    }

    #endregion
  }
}
