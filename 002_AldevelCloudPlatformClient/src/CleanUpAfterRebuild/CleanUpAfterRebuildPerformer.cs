/*
 * Removes from the cloud index the documents that a rebuild left behind. For each named index that
 * passes a provider-type check and the clean-up time validator, it queries for documents of that
 * index's source whose indexed date is older than the validator's clean-up date, then deletes them
 * one at a time. ExecuteCleanUp filters the indexes. ExecuteCleanUpForIndex records begin and end
 * dates in the index's property store around the work. DeleteOldDocuments pages through the query
 * results under the configured Sitecore user. The index's own configuration, or the default one
 * when the index has none of the expected type, supplies the cloud client and that username.
 */
namespace Aldevel.CloudPlatformClient.CleanUpAfterRebuild
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;

	using Aldevel.CloudPlatformClientBase.Communication;
	using Aldevel.Framework.Configuration;
	using Aldevel.Framework.Databases;
	using Aldevel.Framework.Items;
	using Aldevel.Framework.Log;
	using Aldevel.Framework.CNL;
	using Aldevel.Framework.Security;
	using Aldevel.Framework.SearchService;
	using Aldevel.Framework.Utils;
	using Aldevel.SearchProvider;
	using Aldevel.SearchProvider.ContentSearch;
	using Aldevel.SearchServiceProvider.Rest;
	using Sitecore.ContentSearch.Utilities;
	using Sitecore.ContentSearch;
  using IndexAdministration;

	public class CleanUpAfterRebuildPerformer : ICleanUpAfterRebuildPerformer
	{
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Page size of each query and the loop's stop threshold: a query that reports fewer than
		/// this many matches is the last one.
		/// </summary>
		private const int NUMBER_OF_RESULTS = 1000;
		
		private readonly AldevelIndexConfiguration m_AldevelDefaultIndexConfiguration;
		private readonly ICloudPlatformClientFactory m_CloudPlatformClientFactory;
		private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
		private readonly IAccountFactory m_AccountFactory;
		private readonly ISearchQueryHelper m_SearchQueryHelper;
		private readonly ICleanUpTimeValidator m_CleanUpTimeValidator;
		private readonly IUserSwitcherFactory m_UserSwitcherFactory;
		private readonly IIndexDatabasePropertiesFactory m_IndexDatabasePropertiesFactory;

		/// <summary>
		/// Builds the concrete dependencies itself and loads the default index configuration
		/// through the Sitecore factory wrapper once, at construction time.
		/// </summary>
		public CleanUpAfterRebuildPerformer()
			: this(
			p_CloudPlatformClientFactory: new CloudPlatformClientFactory(),
			p_AldevelDefaultIndexConfiguration: new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()).GetDefaultConfiguration(),
			p_AldevelIndexFetcher: new AldevelIndexFetcher(),
			p_AccountFactory: new AccountFactory(),
			p_SearchQueryHelper: new SearchQueryHelper(new RestEndpointConfigurationFactory()),
			p_CleanUpTimeValidator: new CleanUpTimeValidator(),
			p_UserSwitcherFactory: new UserSwitcherFactory()
			)
		{ }

		/// <summary>
		/// Adds a new IndexDatabasePropertiesFactory to the given dependencies and passes
		/// everything to the internal constructor.
		/// </summary>
		public CleanUpAfterRebuildPerformer(
			ICloudPlatformClientFactory p_CloudPlatformClientFactory,
			AldevelIndexConfiguration p_AldevelDefaultIndexConfiguration,
			IAldevelIndexFetcher p_AldevelIndexFetcher,
			IAccountFactory p_AccountFactory,
			ISearchQueryHelper p_SearchQueryHelper,
			ICleanUpTimeValidator p_CleanUpTimeValidator,
			IUserSwitcherFactory p_UserSwitcherFactory
			)
			:this(
        p_CloudPlatformClientFactory,
        p_AldevelDefaultIndexConfiguration,
        p_AldevelIndexFetcher,
        p_AccountFactory,
        p_SearchQueryHelper,
        p_CleanUpTimeValidator,
        p_UserSwitcherFactory,
        new IndexDatabasePropertiesFactory()
        )
		{ }

    internal CleanUpAfterRebuildPerformer(
      ICloudPlatformClientFactory p_CloudPlatformClientFactory,
      AldevelIndexConfiguration p_AldevelDefaultIndexConfiguration,
      IAldevelIndexFetcher p_AldevelIndexFetcher,
      IAccountFactory p_AccountFactory,
      ISearchQueryHelper p_SearchQueryHelper,
      ICleanUpTimeValidator p_CleanUpTimeValidator,
      IUserSwitcherFactory p_UserSwitcherFactory,
      IIndexDatabasePropertiesFactory p_IndexDatabasePropertiesFactory)
		{
			// Every dependency must be non-null; each is stored unchanged and reused by every
			// clean-up run.
			Precondition.NotNull(() => p_CloudPlatformClientFactory);
			Precondition.NotNull(() => p_AldevelDefaultIndexConfiguration);
			Precondition.NotNull(() => p_AldevelIndexFetcher);
			Precondition.NotNull(() => p_AccountFactory);
			Precondition.NotNull(() => p_SearchQueryHelper);
			Precondition.NotNull(() => p_CleanUpTimeValidator);
			Precondition.NotNull(() => p_UserSwitcherFactory);
			Precondition.NotNull(() => p_IndexDatabasePropertiesFactory);

			m_CloudPlatformClientFactory = p_CloudPlatformClientFactory;
			m_AldevelDefaultIndexConfiguration = p_AldevelDefaultIndexConfiguration;
			m_AldevelIndexFetcher = p_AldevelIndexFetcher;
			m_AccountFactory = p_AccountFactory;
			m_SearchQueryHelper = p_SearchQueryHelper;
			m_CleanUpTimeValidator = p_CleanUpTimeValidator;
			m_UserSwitcherFactory = p_UserSwitcherFactory;
			m_IndexDatabasePropertiesFactory = p_IndexDatabasePropertiesFactory;
		}

		public void ExecuteCleanUp(IEnumerable<string> p_IndexesNames, int p_DelayBeforeCleanUp)
		{
			s_Logger.TraceEntering("ExecuteCleanUp");
			Precondition.NotNull(() => p_IndexesNames);

			// Each name is resolved to an index. A null result, or one that is not an
			// IProviderIndex, fails the `is` test and is skipped before the time validator is
			// asked, so the validator never sees such indexes. The remaining indexes are cleaned
			// one after another, in the order of the names.
			p_IndexesNames.Select(indexName => m_AldevelIndexFetcher.GetAldevelSearchIndex(indexName))
				.Where((index) => index is IProviderIndex)
				.Where((index) => m_CleanUpTimeValidator.ShouldCleanUp(index, p_DelayBeforeCleanUp))
				.ForEach(ExecuteCleanUpForIndex);

			s_Logger.TraceExiting("ExecuteCleanUp");
		}

		private void ExecuteCleanUpForIndex(ISearchIndex p_SearchIndex)
		{
		  var indexDatabaseProperties = m_IndexDatabasePropertiesFactory.CreateIndexDatabaseProperties(p_SearchIndex.PropertyStore);
      // The begin date is stored before deletion and the end date after it; if deletion throws,
      // this run writes no end date.
      indexDatabaseProperties.SetDateValue("lastRebuildCleanUpBeginDate", DateTime.UtcNow);

			// The validator's clean-up date is the cut-off: documents indexed before it are
			// deleted.
			DeleteOldDocuments(p_SearchIndex as IProviderIndex, m_CleanUpTimeValidator.GetCleanUpDateTime(p_SearchIndex));

      indexDatabaseProperties.SetDateValue("lastRebuildCleanUpEndDate", DateTime.UtcNow);
		}

		private long CreateOrderingId()
		{
			// Each delete call gets its own value from DateTimeUtilities.GetNextTick.
			return DateTimeUtilities.GetNextTick();
		}

		private void DeleteOldDocuments(IProviderIndex p_SearchIndex, DateTime p_LastIndexedDateTime)
		{
			Precondition.NotNull(() => p_SearchIndex);

			var indexConfiguration = GetCurrentOrDefaultIndexConfiguration(p_SearchIndex);
			var cloudPlatformClient = m_CloudPlatformClientFactory.GetCloudPlatformClient(indexConfiguration.CloudPlatformConfiguration);
			
			// Queries and deletions run under the configured Sitecore username. The account is
			// read inside the block, after the switch, so it belongs to that user. The switcher is
			// disposed when the loop ends or throws.
			using (IDisposable userSwitcher = m_UserSwitcherFactory.CreateUserContextSwitcher(indexConfiguration.SitecoreUsername, true))
			{
				var sourceName = p_SearchIndex.IndexNamesBuilder.BuildSourceName();
				
				var account = m_AccountFactory.CreateAccountFromCurrentUser();
				var queryParams = GetIndexedDateQueryParam(sourceName, p_LastIndexedDateTime);
				var isQueryFinished = false;

				while(!isQueryFinished)
				{
					QueryResults queryResults = m_SearchQueryHelper.ExecuteQuery(queryParams, account.Name);
					// The flag is set before the batch is deleted, so the last batch is still
					// removed. Example: 2500 matches delete 1000 per pass and the query repeats;
					// once a query reports 500, those 500 are deleted and the loop ends. Zero
					// matches end it after one query.
					isQueryFinished = queryResults.TotalCount < NUMBER_OF_RESULTS;

					s_Logger.Debug("Cleaning up after last rebuild: {0} documents to delete.", queryResults.TotalCount);
					foreach (QueryResult queryResult in queryResults.Results)
					{					
						cloudPlatformClient.DeleteDocument(sourceName, queryResult.Uri, CreateOrderingId());
					}
				}
			}
		}

		private QueryParams GetIndexedDateQueryParam(string p_SourceName, DateTime p_LastIndexedDateTime)
		{
			QueryParams queryParams = new QueryParams();
			// With source name web and cut-off D, the expression reads @indexeddate<D
			// @source=="web", where D is the date in ToIndexSearchFormat form.
			queryParams.Expression = String.Format("@{0}<{1} @{2}==\"{3}\"", "indexeddate", p_LastIndexedDateTime.ToIndexSearchFormat(), "source", p_SourceName);
			queryParams.NumberOfResults = NUMBER_OF_RESULTS;
			// Only the uri field is requested, because each delete call needs nothing but the
			// document's URI.
			queryParams.FieldsToInclude = new List<string>() { "uri" };
			queryParams.TimeZone = TimeZoneInfo.Utc;
			queryParams.MaximumAge = 0;
			queryParams.Origins = new List<string>() { "polling", "deletedDocuments" };

			return queryParams;
		}

		private AldevelIndexConfiguration GetCurrentOrDefaultIndexConfiguration(IProviderIndex p_SearchIndex)
		{
			// An index whose configuration is not a AldevelIndexConfiguration falls back to the
			// default configuration that the default constructor loads.
			return (p_SearchIndex as ISearchIndex).Configuration as AldevelIndexConfiguration ?? m_AldevelDefaultIndexConfiguration;
		}
	}
}
