/*
 * Builds an admin snapshot of the search provider's indexes and a cached summary of the licence
 * document limit. GetAldevelIndexes loads the configured index nodes by name, and ConvertToIndex
 * merges each live index with its node. Each index gets rebuild and refresh status, statistics,
 * source name and rebuild steps; when a node matches, it also gets an id, strategies and crawlers
 * with their own refresh status. Every status comes from ordered checks, so the first condition
 * that holds wins. GetDocumentsLimitSummary goes through the memory cache under one fixed key,
 * with an expiration read once from the index service configuration file.
 */
namespace Aldevel.Service.Api.IndexServiceBase.Indexes
{
  using Aldevel.CloudPlatformClientBase;
  using Aldevel.CloudPlatformClientBase.Communication;
  using Aldevel.Framework.Caching;
  using Aldevel.Framework.CNL;
  using Aldevel.Framework.Configuration;
  using Aldevel.Framework.ContentSearch;
  using Aldevel.Framework.Databases;
  using Aldevel.Framework.Jobs;
  using Aldevel.Framework.Rebuild;
  using Aldevel.Framework.Utils;
  using Aldevel.Service.Api.Framework.Caching;
  using Aldevel.Service.Api.Framework.Exceptions;
  using Aldevel.Service.Api.IndexServiceBase.Configuration;
  using Aldevel.Service.Api.IndexServiceBase.Indexes.Models;
  using Aldevel.SearchProvider;
  using Aldevel.SearchProvider.ContentSearch;
  using Aldevel.SearchProvider.Configuration;
  using Aldevel.SearchProvider.Configuration.PathBuilders;
  using Aldevel.SearchProvider.Licensing;
  using Aldevel.SearchProvider.Utils;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Net;
  using System.Xml;

  /// <summary>
  /// Builds the admin view of every Aldevel search index and a cached licence document-limit
  /// summary. Status values are plain strings such as "Idle", "Paused" or "Refreshing".
  /// </summary>
  internal class IndexesServiceFetcher : IIndexesServiceFetcher
  {
    #region Private Constants

    /// <summary>
    /// The key is fixed, so every instance sharing the same IMemoryCache reads and fills one
    /// summary entry.
    /// </summary>
    private const string DOCUMENTS_LIMIT_SUMMARY_CACHE_KEY = "DocumentsLimitSummaryCacheKey";

    #endregion

    #region Private Member Variables

    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
    private readonly IIndexNamesBuilderFactory m_IndexNamesBuilderFactory;
    private readonly IConfigXmlHandler m_ConfigXmlHandler;
    private readonly IIndexCustodian m_IndexCustodian;
    private readonly IContentSearchManager m_ContentSearchManager;
    private readonly IRebuildStatusReporter m_RebuildStatusReporter;
    private readonly IJobUtilities m_JobUtilities;
    private readonly ILicenseManager m_LicenseManager;
    private readonly IMemoryCache m_MemoryCache;
    private readonly ICloudPlatformClient m_CloudPlatformClient;
    private readonly IConfigurationFileHandler<IndexServiceConfigurationValues> m_IndexServiceConfigurationFileHandler;
    /// <summary>
    /// This is lazy so the configuration file is read only on the first summary request, and at
    /// most once per instance.
    /// </summary>
    private readonly Lazy<TimeSpan> m_DocumentsLimitSummaryCacheExpiration;

    #endregion

    #region Constructors

    /// <summary>
    /// The default wiring uses process-wide instances for the index custodian, service cache and
    /// licence manager. All other dependencies are created new for each fetcher.
    /// </summary>
    internal IndexesServiceFetcher()
      : this(
      new AldevelIndexFetcher(),
      new IndexNamesBuilderFactory(),
      new CloudPlatformClientFactory(),
      new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()),
      new ConfigXmlHandler(new SitecoreFactoryWrapper()),
      IndexCustodianProvider.GetInstance(),
      new ContentSearchManagerWrapper(),
      new RebuildStatusReporter(),
      new JobUtilities(),
      ServiceCacheSingleton.ServiceCache,
      LicenseManagerSingleton.LicenseManager,
      new ConfigurationFileHandler<IndexServiceConfigurationValues>(
        new ConfigurationFilePathBuilder().BuildIndexServicePath(),
        new IndexServiceConfigurationValuesXmlHandler()))
    {

    }

    internal IndexesServiceFetcher(
      IAldevelIndexFetcher p_AldevelIndexFetcher,
      IIndexNamesBuilderFactory p_IndexNamesBuilderFactory,
      ICloudPlatformClientFactory p_CloudPlatformClientFactory,
      IAldevelIndexConfigurationFactory p_AldevelIndexConfigurationFactory,
      IConfigXmlHandler p_ConfigXmlHandler,
      IIndexCustodian p_IndexCustodian,
      IContentSearchManager p_ContentSearchManager,
      IRebuildStatusReporter p_RebuildStatusReporter,
      IJobUtilities p_JobUtilities,
      IMemoryCache p_MemoryCache,
      ILicenseManager p_LicenseManager,
      IConfigurationFileHandler<IndexServiceConfigurationValues> p_IndexServiceConfigurationFileHandler)
    {
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
      Precondition.NotNull(p_IndexNamesBuilderFactory, () => p_IndexNamesBuilderFactory);
      Precondition.NotNull(p_CloudPlatformClientFactory, () => p_CloudPlatformClientFactory);
      Precondition.NotNull(p_AldevelIndexConfigurationFactory, () => p_AldevelIndexConfigurationFactory);
      Precondition.NotNull(p_ConfigXmlHandler, () => p_ConfigXmlHandler);
      Precondition.NotNull(p_IndexCustodian, () => p_IndexCustodian);
      Precondition.NotNull(p_ContentSearchManager, () => p_ContentSearchManager);
      Precondition.NotNull(p_RebuildStatusReporter, () => p_RebuildStatusReporter);
      Precondition.NotNull(p_JobUtilities, () => p_JobUtilities);
      Precondition.NotNull(p_MemoryCache, () => p_MemoryCache);
      Precondition.NotNull(p_IndexServiceConfigurationFileHandler, () => p_IndexServiceConfigurationFileHandler);

      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      // The cloud client is built right away from the default configuration's
      // CloudPlatformConfiguration. That configuration must resolve during construction, and
      // neither factory is kept afterwards.
      m_CloudPlatformClient = p_CloudPlatformClientFactory.GetCloudPlatformClient(p_AldevelIndexConfigurationFactory.GetDefaultConfiguration().CloudPlatformConfiguration);
      m_IndexNamesBuilderFactory = p_IndexNamesBuilderFactory;
      m_ConfigXmlHandler = p_ConfigXmlHandler;
      m_IndexCustodian = p_IndexCustodian;
      m_ContentSearchManager = p_ContentSearchManager;
      m_RebuildStatusReporter = p_RebuildStatusReporter;
      m_JobUtilities = p_JobUtilities;
      m_LicenseManager = p_LicenseManager;
      m_MemoryCache = p_MemoryCache;
      m_IndexServiceConfigurationFileHandler = p_IndexServiceConfigurationFileHandler;
      // Only the delegate is stored here; GetDocumentsLimitSummaryCacheExpiration runs on the
      // first access to Value.
      m_DocumentsLimitSummaryCacheExpiration = new Lazy<TimeSpan>(GetDocumentsLimitSummaryCacheExpiration);
    }

    #endregion

    #region Public Methods

    public IndexesBaseModel GetAldevelIndexes()
    {
      // Configured index nodes, keyed by index name, supply the id, strategies and crawlers for
      // each live index. An index with no node keeps empty lists and a null id.
      IDictionary<string, XmlNode> configAldevelIndexesDictionary = m_ConfigXmlHandler.GetAldevelIndexesDictionaryByName();

      // The result is materialised once, and the output list keeps the order that
      // GetAldevelSearchIndexes returns.
      IList<IProviderIndex> currentAldevelIndexes = m_AldevelIndexFetcher.GetAldevelSearchIndexes()
        .Select(index => index as IProviderIndex).ToList();

      IndexesBaseModel indexesResponseModel = new IndexesBaseModel()
      {
        Indexes = currentAldevelIndexes.Select(
          providerIndex => ConvertToIndex(providerIndex, configAldevelIndexesDictionary))
        .ToList()
      };

      return indexesResponseModel;
    }

    public string GetRebuildStatus(IProviderIndex p_Index)
    {
      Precondition.NotNull(p_Index, () => p_Index);

      // An uninitialised index returns before any manager, custodian or job lookup is made.
      if (!p_Index.IsInitialized)
      {
        return "NotInitialized";
      }

      string indexName = p_Index.Name;
      // "Unknown" remains only when the content search manager does not know the index name.
      string rebuildStatus = "Unknown";

      if (m_ContentSearchManager.IndexExists(indexName))
      {
        // Pause is checked first, so a paused index reports "Paused" even while a rebuild job for
        // it is running.
        if (m_IndexCustodian.IsIndexingPaused(indexName))
        {
          rebuildStatus = "Paused";
        }
        else if (m_JobUtilities.IsRebuildJobRunning() && m_IndexCustodian.IsRebuilding(indexName))
        {
          // Both conditions must hold: some rebuild job is running (the check takes no index), and
          // the custodian marks this index as rebuilding. The result then depends on the
          // statistics. If IsRebuildInProgress is still false the status is "Starting", and once
          // it is true the status is "Rebuilding".
          rebuildStatus = p_Index.GetIndexStatistics().IsRebuildInProgress ? "Rebuilding" : "Starting";
        }
        else
        {
          rebuildStatus = "Idle";
        }
      }

      return rebuildStatus;
    }

    public DocumentsLimitSummaryBaseModel GetDocumentsLimitSummary()
    {
      // Whether a thrown AldevelApiException is cached depends on GetOrAdd. The shown code only
      // rethrows it on each call that runs the factory.
      return m_MemoryCache.GetOrAdd(DOCUMENTS_LIMIT_SUMMARY_CACHE_KEY, m_DocumentsLimitSummaryCacheExpiration.Value, FetchDocumentsLimitSummary);
    }

    #endregion
    #region Private Methods

    /// <summary>
    /// Because this runs through the Lazy, later edits to the file do not change the expiration for
    /// an existing instance.
    /// </summary>
    private TimeSpan GetDocumentsLimitSummaryCacheExpiration()
    {
      IndexServiceConfigurationValues indexServiceConfigurationValues = m_IndexServiceConfigurationFileHandler.ReadConfigurationFile();

      return indexServiceConfigurationValues.DocumentsLimitSummaryCacheExpiration;
    }

    private DocumentsLimitSummaryBaseModel FetchDocumentsLimitSummary()
    {
      License license = m_LicenseManager.GetLicenseInformation();

      // This throws before any cloud call, so on-premise-only licences never reach the cloud
      // platform client.
      if (license.IsOnPremiseOnlyLicense)
      {
        throw new AldevelApiException(HttpStatusCode.NotImplemented, "CLOUD_ONLY_FEATURE", "The DocumentsLimitSummary feature is available only with Aldevel Cloud.");
      }

      // The limit and the count are cached together as one object, so both refresh at the same
      // time when the entry expires.
      return new DocumentsLimitSummaryBaseModel()
      {
        LicenseDocumentLimit = license.NumberOfDocumentsLimit,
        OrganizationDocumentCount = GetOrganizationDocumentCount(),
      };
    }

    private long GetOrganizationDocumentCount()
    {
      return m_CloudPlatformClient.GetDocumentCount();
    }

    /// <summary>
    /// Provider-derived fields are filled first. The config-derived Id, Strategies and Crawlers
    /// replace their defaults only when the dictionary holds the index name.
    /// </summary>
    private IndexBaseModel ConvertToIndex(IProviderIndex p_ProviderIndex, IDictionary<string, XmlNode> p_IndexesDictionary)
    {
      IndexBaseModel indexBaseModel = new IndexBaseModel()
      {
        Name = p_ProviderIndex.Name,
        Database = p_ProviderIndex.Database,
        RebuildStatus = GetRebuildStatus(p_ProviderIndex),
        RefreshStatus = GetIndexRefreshStatus(p_ProviderIndex),
        SourceName = GetIndexSourceName(p_ProviderIndex.Name),
        Statistics = ConvertToStatisticsBaseModel(p_ProviderIndex.GetIndexStatistics()),
        Crawlers = new List<CrawlerBaseModel>(),
        Strategies = new List<StrategyBaseModel>(),
        RebuildSteps = m_RebuildStatusReporter.GetIndexRebuildSummary(p_ProviderIndex.Name)
      };

      // Name matching follows whatever key comparer the configuration dictionary was built with.
      if (p_IndexesDictionary.ContainsKey(indexBaseModel.Name))
      {
        indexBaseModel.Id = XmlUtilities.GetXmlAttribute("id", p_IndexesDictionary[indexBaseModel.Name]);
        indexBaseModel.Strategies = m_ConfigXmlHandler.ExtractStrategiesFromConfigIndex(
          p_IndexesDictionary[indexBaseModel.Name]);
        indexBaseModel.Crawlers = m_ConfigXmlHandler.ExtractCrawlersFromConfigIndex(
          p_IndexesDictionary[indexBaseModel.Name]);

        // Each crawler model is changed in place, so the crawlers stored on the index end up with
        // their refresh status set.
        indexBaseModel.Crawlers.ForEach(
          crawler => { UpdateCrawlerRefreshStatus(p_ProviderIndex.Name, crawler); });
      }

      return indexBaseModel;
    }

    private string GetIndexSourceName(string p_IndexName)
    {
      var indexNamesBuilder = m_IndexNamesBuilderFactory.GetIndexNamesBuilder(p_IndexName);
      // When no names builder exists for the index, the source name is an empty string rather than
      // null.
      return indexNamesBuilder != null ? indexNamesBuilder.BuildSourceName() : string.Empty;
    }

    private StatisticsBaseModel ConvertToStatisticsBaseModel(IndexStatistics p_IndexStatistics)
    {
      return new StatisticsBaseModel()
      {
        LastRebuildDate = p_IndexStatistics.LastRebuildDate,
        LastRebuildDuration = p_IndexStatistics.LastRebuildDuration,
        LastRebuildEndDate = p_IndexStatistics.LastRebuildEndDate,
        NumberOfDocuments = p_IndexStatistics.NumberOfDocuments
      };
    }

    /// <summary>
    /// This uses the same guard as GetRebuildStatus, then checks refresh before update. If both
    /// jobs run for the index, the result is "Refreshing".
    /// </summary>
    private String GetIndexRefreshStatus(IProviderIndex p_Index)
    {
      if (!p_Index.IsInitialized)
      {
        return "NotInitialized";
      }

      if (m_JobUtilities.IsRefreshJobRunning(p_Index.Name))
      {
        return "Refreshing";
      }

      if (m_JobUtilities.IsUpdateJobRunning(p_Index.Name))
      {
        return "Updating";
      }

      return "Idle";
    }

    private void UpdateCrawlerRefreshStatus(String p_IndexName, CrawlerBaseModel p_Crawler)
    {
      // A crawler with a null or empty root is reported as "Idle" without any job lookup.
      p_Crawler.RefreshStatus = !string.IsNullOrEmpty(p_Crawler.Root)
        ? GetRefreshStatusForCrawlerRoot(p_IndexName, p_Crawler.Root)
        : "Idle";
    }

    private String GetRefreshStatusForCrawlerRoot(String p_IndexName, String p_CrawlerRoot)
    {
      // A running job takes precedence over a queued one for the same index and root.
      if (m_JobUtilities.IsRefreshJobRunning(p_IndexName, p_CrawlerRoot))
      {
        return "Refreshing";
      }

      if (m_JobUtilities.IsRefreshJobQueued(p_IndexName, p_CrawlerRoot))
      {
        return "Queued";
      }

      return "Idle";
    }

    #endregion
  }  
}
