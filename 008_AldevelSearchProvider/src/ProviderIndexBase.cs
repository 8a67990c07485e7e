using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.AbstractLayer.Exceptions;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.Indexing;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Events;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Rebuild;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.ConditionalExecution;
using Aldevel.SearchProvider.Documents.BinaryDataPropertiesWriter;
using Aldevel.SearchProvider.Licensing;
using Aldevel.SearchProvider.Licensing.Logging;
using Aldevel.SearchProvider.Utils.SecurityProviderConversion;
using Sitecore.Configuration;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Diagnostics;
using Sitecore.ContentSearch.Events;
using Sitecore.ContentSearch.Linq;
using Sitecore.ContentSearch.Maintenance;
using Sitecore.ContentSearch.Maintenance.Strategies;
using Sitecore.ContentSearch.Pipelines;
using Sitecore.ContentSearch.Security;
using Sitecore.Data.Engines;
using Sitecore.Data.Items;
using Sitecore.Web;
using ISettings = Aldevel.Framework.Utils.ISettings;
using IUrlUtilities = Aldevel.Framework.Utils.IUrlUtilities;
using LoggerUtilities = Aldevel.Framework.Utils.LoggerUtilities;
using ObtainResourceDelegate = Aldevel.Framework.CNL.TTLCache<string, Aldevel.Framework.Connection.IClientSessionWrapper>.ObtainItemDelegate;
using RebuildContext = Aldevel.AbstractLayer.Communication.Index.RebuildContext;
using SettingsWrapper = Aldevel.Framework.Utils.SettingsWrapper;
using UrlUtilitiesProvider = Aldevel.Framework.Utils.UrlUtilitiesProvider;
// ReSharper disable PossibleMultipleEnumeration

namespace Aldevel.SearchProvider
{
	public class ProviderIndexBase : IProviderIndexBase
	{
		#region Constants

		/// <summary>
		/// THe default options for searching. This action happens for each user.
		/// </summary>
		private const SearchSecurityOptions DEFAULT_SEARCH_SECURITY_OPTIONS = SearchSecurityOptions.EnableSecurityCheck;

		/// <summary>
		/// Passed as the full-rebuild flag on indexing start and end events. PARTIAL_REBUILD marks
		/// updates.
		/// </summary>
		private const bool FULL_REBUILD = true;
		private const bool PARTIAL_REBUILD = !FULL_REBUILD;

		#endregion

		#region Variables

		private const string ORG_PAUSED_ABORTING_REBUILD_MESSAGE = "The organization is currently paused, preventing indexing operations. Aborting rebuild.";
		private const string ORG_PAUSED_ABORTING_REFRESH_MESSAGE = "The organization is currently paused, preventing indexing operations. Aborting refresh.";
		private const string ORG_PAUSED_ABORTING_UPDATE_MESSAGE = "The organization is currently paused, preventing indexing operations. Aborting update.";

		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


		private readonly IUrlUtilities m_UrlUtilities;
		private readonly string m_Name;

		private readonly List<IIndexUpdateStrategy> m_Strategies;
		private readonly SearchSecurityOptions m_DefaultSearchSecurityOptions;
		private readonly IRebuildStatusReporter m_RebuildStatusReporter;

		/// <summary>
		/// Writer used to write the properties (such as the version of a Sitecore file) of Aldevel.SearchProvider.Web.dll.
		/// </summary>
		private IBinaryDataPropertiesWriter m_BinaryDataPropertiesWriter;

		/// <summary>
		/// Either injected through the constructor or created on first post-initialization. It
		/// holds one client session per user name so that sessions are reused between search
		/// contexts.
		/// </summary>
		private TTLCache<string, IClientSessionWrapper> m_SessionWrapperCache;
		private IIndexDatabaseProperties m_IndexDatabaseProperties;
		private bool m_IsInitialized;
		private bool m_IsPostInitialized;
		private bool m_IsPingHomeManagerInitialized;
		private IPingHomeManager m_PingHomeManager;
		private IAldevelSettings m_AldevelSettings;

		/// <summary>
		/// We'll want to check the license validity once per cycle, not in the middle of a document creation (otherwise, we'll end up with an incomplete checksum, because the number of items counted in the middle of a cycle may be different then the one counted at the end).
		/// </summary>
		private IOccurrenceTracker m_LicenseCheckOccurrenceTracker;

		#endregion

		#region Constructors

		/// <param name="p_Name">The name of the index.</param>
		public ProviderIndexBase(string p_Name)
			: this(p_Name, new AldevelIndexOperationsFactory(), DEFAULT_SEARCH_SECURITY_OPTIONS) { }

		/// <param name="p_Name">The name of the index.</param>
		/// <param name="p_AldevelIndexOperationsFactory">The AldevelIndexOperationsFactory used to create the Aldevel IndexOperation classes.</param>
		/// <param name="p_DefaultSearchSecurityOptions">The default search security option to use for the Aldevel messages that will be sent.</param>
		public ProviderIndexBase(string p_Name, IAldevelIndexOperationsFactory p_AldevelIndexOperationsFactory, SearchSecurityOptions p_DefaultSearchSecurityOptions)
			: this(p_Name, p_AldevelIndexOperationsFactory, p_DefaultSearchSecurityOptions, new AldevelFieldNameTranslator())
		{ }

		/// <summary>
		/// Replaceable so that the once-per-cycle tracker used for licence checks can be swapped.
		/// The tracker is taken from this factory in Initialize.
		/// </summary>
		internal IConditionalExecutionFactory ConditionalExecutionFactory { get; set; } = new ConditionalExecutionFactory();

		/// <summary>
		/// Initializes a new instance of the <see cref="ProviderIndexBase"/> class.
		/// </summary>
		/// <param name="p_Name">The name of the index.</param>
		/// <param name="p_AldevelIndexOperationsFactory">The AldevelIndexOperationsFactory used to create the Aldevel IndexOperation classes.</param>
		/// <param name="p_DefaultSearchSecurityOptions">The default search security option to use for the Aldevel messages that will be sent.</param>
		/// <param name="p_AldevelFieldNameTranslator">The Aldevel implementation of the field name translator.</param>
		public ProviderIndexBase(string p_Name,
								IAldevelIndexOperationsFactory p_AldevelIndexOperationsFactory,
								SearchSecurityOptions p_DefaultSearchSecurityOptions,
								AbstractFieldNameTranslator p_AldevelFieldNameTranslator)
		{
			s_Logger.TraceEntering("ProviderIndexBase(string, IAldevelIndexOperationsFactory, SearchSecurityOptions)");

			Precondition.NotEmpty(p_Name, "p_Name");
			Precondition.NotNull(p_AldevelIndexOperationsFactory, "p_AldevelIndexOperationsFactory");
			Precondition.NotNull(p_AldevelFieldNameTranslator, "p_AldevelFieldNameTranslator");

			m_DefaultSearchSecurityOptions = p_DefaultSearchSecurityOptions;
			m_IsInitialized = false;
			m_IsPostInitialized = false;
			m_Name = p_Name;
			m_UrlUtilities = UrlUtilitiesProvider.GetInstance();
			m_RebuildStatusReporter = new RebuildStatusReporter();

			Operations = p_AldevelIndexOperationsFactory.CreateAldevelIndexOperations();

			m_Strategies = new List<IIndexUpdateStrategy>();

			FieldNameTranslator = p_AldevelFieldNameTranslator;
			EventManager = EventManagerProvider.GetInstance();
			IndexDatabasePropertiesFactory = new IndexDatabasePropertiesFactory();
			IndexHelperFactory = new ProviderIndexHelperFactory();
			SitecoreContext = new SitecoreContextWrapper();
			Crawlers = new List<IProviderCrawler>();
			JobUtilities = new JobUtilities();
			LicenseManager = LicenseManagerSingleton.LicenseManager;
			IndexCustodian = IndexCustodianProvider.GetInstance();
			PingHomeManagerFactory = new PingHomeManagerFactory();
			Settings = new SettingsWrapper();
			AldevelSettings = new AldevelSettings(Settings);
			SitecoreFactory = new SitecoreFactoryWrapper();

			s_Logger.TraceExiting("ProviderIndexBase(string, IAldevelIndexOperationsFactory, SearchSecurityOptions)");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ProviderIndexBase"/> class.
		/// </summary>
		/// <param name="p_Name">The name of the index.</param>
		/// <param name="p_SessionCache">The cache used to keep all session for users used to access the search endpoint. The cache is created here not to be recreated for each context generated, which would kill the resources we are trying to reuse in the CNL</param>
		/// <param name="p_AldevelIndexOperationsFactory">The AldevelIndexOperationsFactory used to create the Aldevel IndexOperation classes.</param>
		/// <param name="p_DefaultSearchSecurityOptions">The default search security option to use for the Aldevel messages that will be sent.</param>
		public ProviderIndexBase(string p_Name,
								 TTLCache<string, IClientSessionWrapper> p_SessionCache,
								 IAldevelIndexOperationsFactory p_AldevelIndexOperationsFactory,
								 SearchSecurityOptions p_DefaultSearchSecurityOptions)
			: this(p_Name, p_AldevelIndexOperationsFactory, p_DefaultSearchSecurityOptions)
		{
			s_Logger.TraceEntering("ProviderIndexBase(string, TTLCache<string, IClientSessionWrapper>, IAldevelIndexOperationsFactory, SearchSecurityOptions)");

			Precondition.NotNull(p_SessionCache, "p_SessionCache");

			m_SessionWrapperCache = p_SessionCache;

			s_Logger.TraceExiting("ProviderIndexBase(string, TTLCache<string, IClientSessionWrapper>, IAldevelIndexOperationsFactory, SearchSecurityOptions)");
		}

		#endregion

		#region Properties

		/// <summary>
		/// (Deprecated) Use AssociatedDatabaseNames instead.
		/// Get the name of the database associated with this index.
		/// </summary>
		public string Database
		{
			get { return GetAssociatedDatabaseName(); }
		}

		public ILicenseManager LicenseManager { get; set; }

		public IIndexDocumentPropertyMapper<QueryResult> DocumentTypeMapper { get; set; }

		public IPingHomeManagerFactory PingHomeManagerFactory { get; set; }

		public IBinaryDataPropertiesWriter BinaryDataPropertiesWriter
		{
			// Without an assigned writer, every read returns a new
			// BinaryDataInQueuePropertiesWriter instance and none is stored.
			get { return m_BinaryDataPropertiesWriter ?? new BinaryDataInQueuePropertiesWriter(); }
			set { m_BinaryDataPropertiesWriter = value; }
		}

		public IIndexCommunication IndexCommunication { get; set; }

		public Sitecore.ContentSearch.ProviderIndexConfiguration Configuration { get; set; }

		public IAldevelSettings AldevelSettings
		{
			get
			{
				if (m_AldevelSettings == null)
				{
					// Built lazily. When Settings is null, it falls back to a new SettingsWrapper
					// over the standard configuration.
					m_AldevelSettings = Settings == null ?

						// fallback on standard configuration
						(IAldevelSettings)new AldevelSettings(new SettingsWrapper()) :

						// use the one injected in the provider index
						new AldevelSettings(Settings);
				}
				return m_AldevelSettings;
			}
			set { m_AldevelSettings = value; }
		}

		public IList<IProviderCrawler> Crawlers { get; set; }

		public IEventManager EventManager { get; set; }

		public IFieldFetcherFactory FieldFetcherFactory { get; set; }

		public AbstractFieldNameTranslator FieldNameTranslator { get; set; }

		public AldevelIndexConfiguration IndexConfiguration
		{
			get { return Configuration as AldevelIndexConfiguration; }
		}

		public IIndexCustodian IndexCustodian { get; set; }

		public IIndexDatabasePropertiesFactory IndexDatabasePropertiesFactory { get; set; }

		public IProviderIndexHelperFactory IndexHelperFactory { get; set; }

		public IIndexNamesBuilder IndexNamesBuilder { get; private set; }

		public bool IsInitialized
		{
			get { return m_IsInitialized; }
		}

		public IJobUtilities JobUtilities { get; set; }

		public string Name
		{
			get { return m_Name; }
		}

		public IIndexOperations Operations { get; private set; }

		public IIndexPropertyStore PropertyStore { get; set; }

		public ISearchIndexSchema Schema { get; private set; }

		public ISettings Settings { get; set; }

		public ISitecoreContext SitecoreContext { get; set; }

		public ISitecoreFactory SitecoreFactory { get; set; }

		public string SourceName { get; set; }

		public IEnumerable<IIndexUpdateStrategy> Strategies
		{
			get { return m_Strategies; }
		}

		#endregion

		#region Public Methods

		public void AddStrategy(IIndexUpdateStrategy p_Strategy)
		{
			s_Logger.TraceEntering("AddStrategy");

			Precondition.NotNull(p_Strategy, "p_Strategy");

			m_Strategies.Add(p_Strategy);

			s_Logger.TraceExiting("AddStrategy");
		}

		/// <param name="p_CleanupDate">All items crawled before this DateTime will be erased from the index.</param>
		public void CleanIndex(DateTime p_CleanupDate)
		{
			s_Logger.TraceEntering("CleanIndex");

			Precondition.NotNull(p_CleanupDate, "p_CleanupDate");

			EnsurePostInitializationPerformed();

			IndexCommunication.CleanIndex(p_CleanupDate);

			s_Logger.TraceExiting("CleanIndex");
		}

		/// <source>
		/// Based on the c# intellisense documentation, it should not be possible to have a null reference for this
		/// part: "An IEnumerable<T> object, or null if source is empty or contains only elements equal to null."
		/// But protected on empty Enumerable in case it happens.
		/// </source>
		/// <returns>The connection string associated with this index.</returns>
		public string GetAssociatedDatabaseName()
		{
			var databaseNames = IndexHelperFactory.GetAssociatedDatabaseNames(Crawlers);
			// With several associated databases, only the first is used. With none, the result is
			// null.
			string databaseName = databaseNames.FirstOrDefault();

			if (databaseNames.Count() > 1)
			{
				s_Logger.Debug("More than one database association is found for the Provider Index \"" + Name + "\". Using database \"" + databaseName + "\".");
			}

			return databaseName;
		}


		public IEnumerable<IProviderCrawler> GetCrawlers()
		{
			return Crawlers;
		}

		public IClientSessionWrapper GetCurrentUserSession(SearchSecurityOptions p_SecurityOptions)
		{
			s_Logger.TraceEntering("GetCurrentUserSession");

			EnsurePostInitializationPerformed();

			// Only the default options or EnableSecurityCheck search as the current Sitecore user.
			// Any other options use the fixed admin account, so results are not filtered by the
			// caller's permissions.
			String actualUser = p_SecurityOptions == m_DefaultSearchSecurityOptions || p_SecurityOptions == SearchSecurityOptions.EnableSecurityCheck ? SitecoreContext.GetCurrentUserName() : "aldevel\\admin";
			s_Logger.Debug("Using this user for the current search context : " + actualUser);

			s_Logger.TraceExiting("GetCurrentUserSession");

			// The session is fetched from the cache, which creates it on first request for that
			// user name.
			return m_SessionWrapperCache.Get(actualUser);
		}

		public void Delete(IIndexableId p_IndexableId, IndexingOptions p_IndexingOptions, IProviderUpdateContext p_Context)
		{
			s_Logger.TraceEntering("Delete");

			Precondition.NotNull(p_IndexableId, "p_IndexableId");
			Precondition.NotNull(p_Context, "p_Context");

			try
			{
				EnsurePostInitializationPerformed();
				EnsureValidLicense();

				// The context is disposed after all crawlers have deleted, including when a
				// crawler throws.
				using (p_Context)
				{
					foreach (var crawler in Crawlers)
					{
						crawler.Delete(p_Context, p_IndexableId, p_IndexingOptions);
					}
				}
			}
			catch (Exception exception)
			{
				s_Logger.Error(string.Format("An error occurred while deleting the item {0} occurred", p_IndexableId), exception);
				throw;
			}

			s_Logger.TraceExiting("Delete");
		}

		public void Delete(IIndexableUniqueId p_IndexableUniqueId, IndexingOptions p_IndexingOptions, IProviderUpdateContext p_Context)
		{
			s_Logger.TraceEntering("Delete");

			Precondition.NotNull(p_IndexableUniqueId, "p_IndexableUniqueId");
			Precondition.NotNull(p_Context, "p_Context");

			try
			{
				EnsurePostInitializationPerformed();
				EnsureValidLicense();

				using (p_Context)
				{
					foreach (var crawler in Crawlers)
					{
						crawler.Delete(p_Context, p_IndexableUniqueId, p_IndexingOptions);
					}
				}
			}
			catch (Exception exception)
			{
				s_Logger.Error(string.Format("An error occurred while deleting the item {0} occurred", p_IndexableUniqueId), exception);
				throw;
			}

			s_Logger.TraceExiting("Delete");
		}

		public IEnumerable<string> GetAssociatedDatabaseNames()
		{
			return IndexHelperFactory.GetAssociatedDatabaseNames(Crawlers);
		}

		public void SynchronizeIndexConfiguration()
		{
			EnsurePostInitializationPerformed();

			if (IndexCommunication != null)
			{
				IndexCommunication.Initialize();
			}
			else
			{
				s_Logger.Debug("The IndexCommunication instance is not set for index '" + Name + "'. Skipping index synchronization.");
			}
		}

		public void Initialize()
		{
			s_Logger.TraceEntering("Initialize");

			// Runs once. On failure the exception is logged and swallowed, m_IsInitialized stays
			// false, and a later call tries again from the start.
			if (!m_IsInitialized)
			{
				try
				{
					s_Logger.Info("Initializing index \"" + Name + "\"...");

					IndexConfiguration.Validate();
					IndexConfiguration.QueryConfiguration.ResetMaximumAge();

					// The tracker window equals RequirementsInvalidateDelay in seconds. A delay of
					// 300 allows at most one licence check every five minutes.
					m_LicenseCheckOccurrenceTracker = ConditionalExecutionFactory.GetOncePerCycleOccurrenceTracker(TimeSpan.FromSeconds(IndexConfiguration.RequirementsInvalidateDelay));

					IEnumerable<IDatabaseWrapper> associatedDatabases = GetAssociatedDatabases(SitecoreFactory);

					if (FieldFetcherFactory == null)
					{
						FieldFetcherFactory = new FieldFetcherFactory(new PipelineRunnerHandler(new PipelineRunner()), false);
					}

					var aldevelFormatter = Configuration.IndexFieldStorageValueFormatter as IAldevelIndexFieldStorageValueFormatter;
					if (aldevelFormatter != null)
					{
						aldevelFormatter.MultipleValueSeparator = IndexConfiguration.MultipleValueSeparator;
					}

					// Init all objects used to access Aldevel services
					var aldevelFieldNameTranslator = FieldNameTranslator as IFieldNameTranslator;

					IndexNamesBuilder = IndexHelperFactory.CreateIndexNamesBuilder(Name, m_UrlUtilities);
					IndexNamesBuilder.SetFarmName(IndexConfiguration.FarmName);
					IndexNamesBuilder.SetSourceName(SourceName);
					IndexNamesBuilder.SetSecurityProviderName(IndexConfiguration.SecurityProviderName);
					IndexNamesBuilder.SetUserIdentityName(IndexConfiguration.UserIdentityName);

					aldevelFieldNameTranslator.FieldMap = Configuration.FieldMap as IAldevelFieldMap;
					aldevelFieldNameTranslator.IndexNamesBuilder = IndexNamesBuilder;

					m_IndexDatabaseProperties = IndexDatabasePropertiesFactory.CreateIndexDatabaseProperties(PropertyStore);
					IndexCommunication = IndexHelperFactory.CreateIndexCommunication(IndexConfiguration, aldevelFieldNameTranslator, FieldFetcherFactory, m_IndexDatabaseProperties, m_UrlUtilities, associatedDatabases);

					((IAldevelIndexOperations)Operations).Initialize(IndexConfiguration, BinaryDataPropertiesWriter);

					Schema = IndexHelperFactory.CreateProviderIndexSchema(associatedDatabases.Select(database => database.Name), IndexConfiguration);

					// The index's security provider conversion helper, which the admin pages look up by the index's name.
					new SecurityProviderConversionHelperFactory().RegisterIndex(this);

					// Adds TLS 1.2 to the process-wide protocol set without removing protocols
					// already enabled. The setting affects every outgoing connection in the
					// AppDomain.
					System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

					// Set last, so a partial initialization is never reported as complete.
					m_IsInitialized = true;

					s_Logger.Info("Index \"" + Name + "\" initialized.");
				}
				catch (Exception exception)
				{
					s_Logger.Error("An error while Initializing occurred", exception);
				}
			}

			s_Logger.TraceExiting("Initialize");
		}

		public void InitializeCache()
		{
			IndexCommunication.InitializeCache(Name);
		}

		/// <summary>
		/// This method will stop an ongoing rebuild.
		/// </summary>
		public void Dispose()
		{
			s_Logger.TraceEntering("Dispose");

			// Needs IndexNamesBuilder and IndexCommunication from Initialize. Disposing an index
			// that never initialized throws a NullReferenceException.
			string sourceName = IndexNamesBuilder.BuildSourceName();
			s_Logger.Warn("The ProviderIndex is being disposed of. We'll try stopping the Rebuild for source '" + sourceName + "'.");

			var rebuildContext = new RebuildContext
					{
						FieldNameTranslator = FieldNameTranslator as IFieldNameTranslator,
						IndexName = Name,
						SourceName = sourceName
					};

			IndexCommunication.StopRebuild(rebuildContext);

			s_Logger.TraceExiting("Dispose");
		}

		/// <summary>
		/// Perform a full rebuild of the current Aldevel index.
		/// </summary>
		/// <param name="p_IndexingOptions">The Indexing options.</param>
		/// <param name="p_Context">The update context for this rebuild.</param>
		/// <param name="p_CrawlerAction">The crawler action delegate to apply to each Provider Index Crawler.</param>
		public void Rebuild(IndexingOptions p_IndexingOptions, IProviderUpdateContext p_Context, Action<IProviderCrawler> p_CrawlerAction)
		{
			s_Logger.TraceEntering("Rebuild");

			Precondition.NotNull(p_Context, "p_Context");
			Precondition.NotNull(p_CrawlerAction, "p_CrawlerAction");

			// The job is tagged before any check, so even a rebuild that aborts early is marked as
			// a rebuild job.
			TagRebuildJob();

			try
			{
				// Opens a period in which IndexCommunication may reuse cached resources. The
				// finally block always closes it, even when the licence check or the paused check
				// throws.
				IndexCommunication.BeginCachedResourcesPeriod();
				EnsurePostInitializationPerformed();
				EnsureValidLicense();

				if (IndexCommunication.IsOrganizationPaused())
				{
					s_Logger.Error(LoggerUtilities.FormatRefreshTaskMessage(IndexNamesBuilder.BuildSourceName(), ORG_PAUSED_ABORTING_REBUILD_MESSAGE));

					// Only the rebuild reports the paused abort to the rebuild status reporter.
					// Refresh and Update only log and throw.
					LogInfoRebuild(IndexNamesBuilder.BuildSourceName(), ORG_PAUSED_ABORTING_REBUILD_MESSAGE, RebuildPhase.InitializeCrawling, RebuildPhaseStatus.Failure);

					throw new PausedOrganizationException(ORG_PAUSED_ABORTING_REBUILD_MESSAGE);
				}

				RaiseIndexingStartEvent(FULL_REBUILD);

				// Reset repeats the post-initialization and licence checks that were just done.
				// Both are cheap here because of their guards.
				Reset();

				PerformRebuild(p_Context, p_CrawlerAction);

				RaiseIndexingEndEvent(FULL_REBUILD);
			}
			catch (Exception exception)
			{
				s_Logger.Error("An error while rebuilding occurred", exception);
				throw;
			}
			finally
			{
				IndexCommunication.EndCachedResourcesPeriod();
			}

			s_Logger.TraceExiting("Rebuild");
		}


		///<summary>
		/// Refreshes the items in the index starting from the specified index.
		/// </summary>
		/// <param name="p_IndexableStartingPoint">The index item to start refreshing from.</param>
		/// <param name="p_IndexingOptions">The index options.</param>
		/// <param name="p_Context">The update context for this refresh.</param>
		/// <param name="p_CrawlerAction">The crawler action delegate to apply to each Provider Index Crawler.</param>
		public virtual void Refresh(IIndexable p_IndexableStartingPoint, IndexingOptions p_IndexingOptions, IProviderUpdateContext p_Context, Action<IProviderCrawler> p_CrawlerAction)
		{
			s_Logger.TraceEntering("Refresh");

			Precondition.NotNull(p_CrawlerAction, "p_CrawlerAction");
			Precondition.NotNull(p_Context, "p_Context");

			// Built before the try block, so a missing IndexNamesBuilder throws without the
			// refresh error being logged.
			var sourceName = IndexNamesBuilder.BuildSourceName();

			try
			{
				EnsurePostInitializationPerformed();
				EnsureValidLicense();

				if (IndexCommunication.IsOrganizationPaused())
				{
					s_Logger.Error(LoggerUtilities.FormatRefreshTaskMessage(IndexNamesBuilder.BuildSourceName(), ORG_PAUSED_ABORTING_REFRESH_MESSAGE));

					throw new PausedOrganizationException(ORG_PAUSED_ABORTING_REFRESH_MESSAGE);
				}

				// The context is disposed when the refresh ends, so the caller must not use it
				// afterwards.
				using (p_Context)
				{
					s_Logger.Info(LoggerUtilities.FormatRefreshTaskMessage(sourceName, "Starting refresh..."));
					IndexCommunication.Initialize();

					EventManager.RaiseEvent("aldevel:indexing:afterSetupRequirements", Name);
					ReportSourceStatistics();

					s_Logger.Info(LoggerUtilities.FormatRefreshTaskMessage(sourceName, "Crawling Sitecore items..."));
					foreach (var crawler in Crawlers)
					{
						p_CrawlerAction.Invoke(crawler);
					}
					s_Logger.Info(LoggerUtilities.FormatRefreshTaskMessage(sourceName, "Sitecore items crawled."));

					p_Context.Optimize();
					s_Logger.Info(LoggerUtilities.FormatRefreshTaskMessage(sourceName, "Refresh finished."));
				}
			}
			catch (Exception exception)
			{
				s_Logger.Error(LoggerUtilities.FormatRefreshTaskMessage(sourceName, "An error occurred while refreshing the source."), exception);
				throw;
			}

			s_Logger.TraceExiting("Refresh");
		}

		public void Reset()
		{
			s_Logger.TraceEntering("Reset");

			try
			{
				EnsurePostInitializationPerformed();
				EnsureValidLicense();
			}
			catch (Exception exception)
			{
				s_Logger.Error("An error while resetting occurred", exception);
				throw;
			}

			s_Logger.TraceExiting("Reset");
		}

		/// <summary>
		/// Updates the context with the <paramref name="p_CrawlerUpdateAction"/>.
		/// </summary>
		/// <param name="p_Context">The update context.</param>
		/// <param name="p_CrawlerUpdateAction">The crawler action delegate to apply to each Provider Index Crawler.</param>
		public void Update(IProviderUpdateContext p_Context, Action<IProviderCrawler> p_CrawlerUpdateAction)
		{
			s_Logger.TraceEntering("Update");

			Update(p_Context, true, true, p_CrawlerUpdateAction);

			s_Logger.TraceExiting("Update");
		}


		/// <summary>
		/// Updates the context, with the possibility to block the default tagging, the indexing start/end events.
		/// </summary>
		/// <param name="p_Context">The update context.</param>
		/// <param name="p_ShouldInitializeAdminModule">The admin module won't be initialize twice if multiple Items are published simultaneously.</param>
		/// <param name="p_ShouldRaiseIndexingEvents">The indexing start/end events will be raised only if the method is called directly, not if it's called in a loop (multiple uniqueId/IndexableInfo...).</param>
		/// <param name="p_CrawlerUpdateAction">The crawler action delegate to apply to each Provider Index Crawler.</param>
		/// <exception cref="PausedOrganizationException">If the organization was paused.</exception>
		public virtual void Update(IProviderUpdateContext p_Context, bool p_ShouldInitializeAdminModule, bool p_ShouldRaiseIndexingEvents, Action<IProviderCrawler> p_CrawlerUpdateAction)
		{
			s_Logger.TraceEntering("Update");
			Precondition.NotNull(p_Context, "p_Context");
			Precondition.NotNull(p_CrawlerUpdateAction, "p_CrawlerUpdateAction");

			// When false, the caller is a batch loop that has already tagged the job and raised
			// the start event.
			if (p_ShouldRaiseIndexingEvents)
			{
				TagUpdateJob();
				RaiseIndexingStartEvent(PARTIAL_REBUILD);
			}

			try
			{
				EnsurePostInitializationPerformed();
				EnsureValidLicense();

				if (IndexCommunication.IsOrganizationPaused())
				{
					s_Logger.Error(LoggerUtilities.FormatRefreshTaskMessage(IndexNamesBuilder.BuildSourceName(), ORG_PAUSED_ABORTING_UPDATE_MESSAGE));

					throw new PausedOrganizationException(ORG_PAUSED_ABORTING_UPDATE_MESSAGE);
				}

				// A direct call disposes the context it receives. The batch overloads pass the same
				// context for every item and dispose it themselves once the loop ends.
				using (p_ShouldRaiseIndexingEvents ? p_Context : null)
				{
					// The admin module may need to be initialized only if the method is called once, not if it's called in a method + within a loop
					if (p_ShouldInitializeAdminModule)
					{
						IndexCommunication.Initialize();
						EventManager.RaiseEvent("aldevel:indexing:afterSetupRequirements", Name);
						ReportSourceStatistics();
					}

					foreach (IProviderCrawler crawler in Crawlers)
					{
						p_CrawlerUpdateAction(crawler);
					}
				}
			}
			catch (Exception exception)
			{
				s_Logger.Error("An error while updating occurred", exception);
				throw;
			}

			// The end event is skipped when an exception escapes, so a failed update raises a
			// start event with no matching end event.
			if (p_ShouldRaiseIndexingEvents)
			{
				RaiseIndexingEndEvent(PARTIAL_REBUILD);
			}

			s_Logger.TraceExiting("Update");
		}

		public virtual void Update(IEnumerable<IIndexableUniqueId> p_IndexableUniqueIds, IProviderUpdateContext p_Context, Func<IIndexableUniqueId, Action<IProviderCrawler>> p_ComputeUpdateActionDelegate)
		{
			s_Logger.TraceEntering("Update");

			Precondition.NotNull(p_IndexableUniqueIds, "p_IndexableUniqueIds");
			Precondition.NotNull(p_Context, "p_Context");
			Precondition.NotNull(p_ComputeUpdateActionDelegate, "p_ComputeUpdateActionDelegate");

			TagUpdateJob();
			RaiseIndexingStartEvent(PARTIAL_REBUILD);

			try
			{
				// Unlike the single update, this does not check the licence or paused state here.
				// Those checks run for each item inside the per-item Update.
				EnsurePostInitializationPerformed();

				IndexCommunication.Initialize();
				EventManager.RaiseEvent("aldevel:indexing:afterSetupRequirements", Name);
				ReportSourceStatistics();

				using (p_Context)
				{
					foreach (var indexableUniqueId in p_IndexableUniqueIds)
					{
						// The delegate builds the crawler action for each id when that id's turn
						// comes, not for the whole sequence up front.
						Update(p_Context, false, false, p_ComputeUpdateActionDelegate(indexableUniqueId));
					}
				}
			}
			catch (Exception exception)
			{
				s_Logger.Error("An error while updating multiple IDs occurred.", exception);
				throw;
			}

			RaiseIndexingEndEvent(PARTIAL_REBUILD);

			s_Logger.TraceExiting("Update");
		}

		/// <param name="p_IndexableInfos">
		/// While in practice this method is going to be used with an IndexableInfo having a lastUpdated time, we can't 
		/// enforce it by type, as this other method is used in other parts of the code and it doesn't make sense to have
		/// a lastUpdated for those.
		/// </param>
		/// <param name="p_Context">The update context.</param>
		/// <param name="p_UpdateLastUpdatedTimestampCallback">The callback to be invoked to update the "lastUpdatedTimestamp"</param>
		/// <param name="p_ComputeUpdateActionDelegate">The crawler action delegate to apply to each Provider Index Crawler.</param>
		public virtual void Update(IEnumerable<IIndexableInfo> p_IndexableInfos, IProviderUpdateContext p_Context, Action<long> p_UpdateLastUpdatedTimestampCallback, Func<IIndexableInfo, Action<IProviderCrawler>> p_ComputeUpdateActionDelegate)
		{
			s_Logger.TraceEntering("Update");

			Precondition.NotNull(p_IndexableInfos, "p_IndexableInfos");
			Precondition.NotNull(p_Context, "p_Context");
			Precondition.NotNull(p_UpdateLastUpdatedTimestampCallback, "p_UpdateLastUpdatedTimestampCallback");
			Precondition.NotNull(p_ComputeUpdateActionDelegate, "p_ComputeUpdateActionDelegate");

			TagUpdateJob();
			RaiseIndexingStartEvent(PARTIAL_REBUILD);

			try
			{
				EnsurePostInitializationPerformed();

				IndexCommunication.Initialize();
				EventManager.RaiseEvent("aldevel:indexing:afterSetupRequirements", Name);
				ReportSourceStatistics();

				// Materialized once so that the count and the loop see the same items and the
				// sequence is enumerated only one time.
				var indexableInfosList = p_IndexableInfos.ToList();
				var indexableInfosCount = indexableInfosList.Count;
				// Counts from 1 so that the modulo test below is true at the end of each full
				// batch and not on the first item.
				var currentIndex = 1;
				int batchSize = AldevelSettings.PublishingIndexUpdateBatchSize;
				using (p_Context)
				{
					foreach (var indexableInfo in indexableInfosList)
					{
						Update(p_Context, false, false, p_ComputeUpdateActionDelegate(indexableInfo));

						// Send 'Update last updated' request every batch of items
						if ((currentIndex % batchSize == 0) || (currentIndex == indexableInfosCount))
						{
							p_UpdateLastUpdatedTimestampCallback(indexableInfo.Timestamp);
						}

						currentIndex++;
					}
				}
			}
			catch (Exception exception)
			{
				s_Logger.Error("An error while updating multiple indexable info occurred.", exception);
				throw;
			}

			RaiseIndexingEndEvent(PARTIAL_REBUILD);

			s_Logger.TraceExiting("Update");
		}

		/// <summary>
		/// Get a Func to create the base Action for each crawler enabled. Used by the Realtime Index process
		/// </summary>
		public Func<IIndexableUniqueId, Action<IProviderCrawler>> GetBuildCrawlerActionOnUniqueIdDelegate(IProviderUpdateContext p_Context, IndexingOptions p_IndexingOptions)
		{
			return indexableUniqueId => GetBaseCrawlerUpdateDelegate(p_Context, indexableUniqueId, p_IndexingOptions);
		}

		/// <summary>
		/// Get a Func to create the base Action for each crawler enabled. Used by the Realtime Index process
		/// </summary>
		public Func<IIndexableInfo, Action<IProviderCrawler>> GetBuildCrawlerActionOnIndexableInfoDelegate(
				IndexingOptions p_IndexingOptions,
				IProviderUpdateContext p_Context)
		{
			return indexableInfo => GetBaseCrawlerUpdateDelegate(p_Context, indexableInfo.IndexableUniqueId, p_IndexingOptions);
		}

		/// <summary>
		/// Get the base crawler action for the Update process.
		/// </summary>
		public Action<IProviderCrawler> GetBaseCrawlerUpdateDelegate(IProviderUpdateContext p_Context, IIndexableUniqueId p_Id, IndexingOptions p_IndexingOptions)
		{
			return crawler => crawler.Update(p_Context, p_Id, p_IndexingOptions);
		}

		public IndexStatistics GetIndexStatistics()
		{
			throw new NotImplementedException("This method must be implemented by the ProviderIndex class for the specific Sitecore version.");
		}

		public IClientSessionWrapper GetSearchSession(string p_Username)
		{
			Precondition.NotEmpty(p_Username, "p_Username");
			EnsurePostInitializationPerformed();

			// return the client session wrapper associated with this user (this pool of client session was constructed
			// as soon as the ProviderIndexBase was instantiated)
			return m_SessionWrapperCache.Get(p_Username);
		}

		public bool ShouldCrawlItem(IItem p_Item)
		{
			throw new NotImplementedException("This method must be implemented by the ProviderIndex class for the specific Sitecore version.");
		}

		protected void TagUpdateJob()
		{
			JobUtilities.TagCurrentJobAsIndexingUpdateJob();
			JobUtilities.TagCurrentJobAsIndexingUpdateJob(Name);
		}

		protected void TagRebuildJob()
		{
			JobUtilities.TagCurrentJobAsRebuildJob(Name);
		}

		#endregion

		#region Protected Methods

		protected virtual void RaiseIndexingStartEvent(bool p_IsFullRebuild)
		{
			EventManager.RaiseEvent("indexing:start", Name, p_IsFullRebuild);
			EventManager.QueueEvent(new IndexingStartedEvent { IndexName = Name, FullRebuild = p_IsFullRebuild });
		}

		protected virtual void RaiseIndexingEndEvent(bool p_IsFullRebuild)
		{
			EventManager.RaiseEvent("indexing:end", Name, p_IsFullRebuild);
			EventManager.QueueEvent(new IndexingFinishedEvent { IndexName = Name, FullRebuild = p_IsFullRebuild });
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Lazy second stage of initialization, run on first use by almost every public operation.
		/// It needs IndexNamesBuilder and IndexCommunication, which Initialize creates, so it must
		/// not run before a successful Initialize.
		/// </summary>
		private void EnsurePostInitializationPerformed()
		{
			if (!m_IsPostInitialized)
			{
				s_Logger.Info("Performing post-initialization for index \"" + Name + "\".");

				// Create the cache of user sessions, one for each username. Note that this has been put only here and not at the beginning of the Initialize because we need the Crawlers to be
				// resolved first (through the ConfigurationResolver on the ProviderIndex). Because of the ProviderIndex instantiating us (Decorator pattern), we cannot do this in the constructor
				if (m_SessionWrapperCache == null)
				{
					var securityProviderName = IndexNamesBuilder.BuildCloudSecurityProviderName();
					// The factory captures the security provider name once. Every user name then
					// gets a session from the search service provider the first time it is asked
					// for, and later calls reuse it from the TTL cache.
					m_SessionWrapperCache = new TTLCache<string, IClientSessionWrapper>(userName => IndexConfiguration.SearchServiceProvider.GetClientSessionWrapper(IndexConfiguration, securityProviderName, userName));
				}

				// Forces the next Initialize on the communication object to set up its
				// requirements again with the now-complete configuration.
				IndexCommunication.InvalidateSetupRequirements();

				// Set only after every step above succeeds, so a failure makes the next caller
				// retry post-initialization.
				m_IsPostInitialized = true;

				s_Logger.Info("Post-initialization finished for index \"" + Name + "\".");
			}
		}

		/// <summary>
		/// Checks the licence at most once per cycle, whose length comes from
		/// RequirementsInvalidateDelay. The check happens at the start of an operation and never
		/// while a document is being built.
		/// </summary>
		private void EnsureValidLicense()
		{
			// Since this method is in the critical path for the creation of all Aldevel documents, this check is made only once per cycle
			// because LicenseManager.EnsureValidLicense() could be heavyweight
			if (m_LicenseCheckOccurrenceTracker.ShouldOccur())
			{
				LicenseManager.EnsureValidLicense();
			}
		}

		private void PerformRebuild(IProviderUpdateContext p_Context, Action<IProviderCrawler> p_CrawlerAction)
		{
			s_Logger.TraceEntering("PerformRebuild");

			string sourceName = IndexNamesBuilder.BuildSourceName();

			try
			{
				s_Logger.Info(LoggerUtilities.FormatRebuildTaskMessage(sourceName, "Rebuild started."));

				m_RebuildStatusReporter.ResetRebuildSummary(IndexNamesBuilder.GetIndexName());
				// The start time is read back from the property store and not taken from
				// DateTime.UtcNow. This keeps it equal to what the store returns later, so the
				// ownership comparison in RebuildPushDocuments compares like values.
				m_IndexDatabaseProperties.SetDateValue("lastRebuildDate", DateTime.UtcNow);
				// This value is passed on as the rebuild start time and later compared against the
				// stored date to detect a concurrent rebuild.
				DateTime startTime = m_IndexDatabaseProperties.GetDateValue("lastRebuildDate");

				Stopwatch stopWatch = new Stopwatch();
				stopWatch.Start();

				if (!IndexConfiguration.DisableSourceCreation)
				{
					// Needs to be furthest back so that the operations log still has the correct information, in case of error.
					using (p_Context)
					{
						RebuildSetupRequirements(sourceName);
						ReportSourceStatistics();
						RebuildPushIdentities(sourceName);
						RebuildPushDocuments(sourceName, startTime, p_CrawlerAction);
						p_Context.Optimize();
					}
				}

				stopWatch.Stop();
				m_IndexDatabaseProperties.SetStringValue(IndexProperties.RebuildTime, stopWatch.ElapsedMilliseconds.ToString(CultureInfo.InvariantCulture), true);
				s_Logger.Info(LoggerUtilities.FormatRebuildTaskMessage(sourceName, "Rebuild finished."));
			}
			catch (Exception exception)
			{
				s_Logger.Error(LoggerUtilities.FormatRebuildTaskMessage(sourceName, "An error occurred while rebuilding index \"" + Name + "\"."), exception);
				throw;
			}

			s_Logger.TraceExiting("PerformRebuild");
		}

		protected virtual void RebuildSetupRequirements(string p_SourceName)
		{
			LogInfoRebuild(p_SourceName, "Starting to setup the requirements to rebuild...", RebuildPhase.InitializeCrawling);
			IndexCommunication.InvalidateSetupRequirements();
			IndexCommunication.Initialize();
			EventManager.RaiseEvent("aldevel:indexing:afterSetupRequirements", Name);
			LogInfoRebuild(p_SourceName, "The requirements were setup successfully.", RebuildPhase.InitializeCrawling, RebuildPhaseStatus.Successful);
		}

		private void RebuildPushIdentities(string p_SourceName)
		{
			var indexConfiguration = Configuration as AldevelIndexConfiguration;

			// Permissions are skipped when indexing of permissions is on but the licence does not
			// allow creating a security provider. When permissions indexing is off, the next check
			// reports that reason instead.
			if (indexConfiguration.SecurityConfiguration.IndexPermissions &&
				!LicenseManager.IsSecurityProviderCreationAllowed)
			{
				LogInfoRebuild(p_SourceName, "No permissions were sent because your current license does not have enough number of security providers.", RebuildPhase.SyncPermissions, RebuildPhaseStatus.Skipped);
				return;
			}

			if (!indexConfiguration.SecurityConfiguration.IndexPermissions)
			{
				LogInfoRebuild(p_SourceName, "No permissions were sent because SecurityConfiguration.IndexPermissions is set to false.", RebuildPhase.SyncPermissions, RebuildPhaseStatus.Skipped);
				return;
			}

			// Permissions are pushed only when permissions are indexed and
			// pushPermissionsOnRebuild is also set.
			if (!IndexConfiguration.PushPermissionsOnRebuild)
			{
				LogInfoRebuild(p_SourceName, "No permissions were sent because pushPermissionsOnRebuild is not specified or set to false.", RebuildPhase.SyncPermissions, RebuildPhaseStatus.Skipped);
				return;
			}

			try
			{
				LogInfoRebuild(p_SourceName, "Starting to push the permissions...", RebuildPhase.SyncPermissions, RebuildPhaseStatus.Pending);

				IndexCommunication.PushAllSecurityEntityExpansions();

				LogInfoRebuild(p_SourceName, "The permissions were pushed successfully.", RebuildPhase.SyncPermissions, RebuildPhaseStatus.Successful);
			}
			catch (Exception)
			{
				LogInfoRebuild(p_SourceName, "There was an error while synchronizing the permissions.", RebuildPhase.SyncPermissions, RebuildPhaseStatus.Failure);
				throw;
			}
		}

		private void RebuildPushDocuments(string p_SourceName, DateTime p_StartTime, Action<IProviderCrawler> p_CrawlerAction)
		{
			var rebuildContext = new RebuildContext
			{
				FieldNameTranslator = FieldNameTranslator as IFieldNameTranslator,
				IndexName = Name,
				LastRebuildDate = p_StartTime,
				SourceName = p_SourceName
			};

			IndexCommunication.StartRebuild(rebuildContext);

			LogInfoRebuild(p_SourceName, "Crawling Sitecore items...", RebuildPhase.Crawling, RebuildPhaseStatus.Pending);
			foreach (IProviderCrawler crawler in Crawlers)
			{
				p_CrawlerAction.Invoke(crawler);
			}

			// Runs after every crawler has finished, so the document limit is checked against the
			// full crawl before validation starts.
			IndexCommunication.EnsureDocumentLimitWasNotExceeded(rebuildContext);
			LogInfoRebuild(p_SourceName, "Sitecore items crawled.", RebuildPhase.Crawling, RebuildPhaseStatus.Successful);

			// only stop rebuild if this is the last rebuild.
			// There's still a display possibility than the destination updated date will change in between the two calls.
			if (m_IndexDatabaseProperties.GetDateValue("lastRebuildDate") == p_StartTime)
			{
				LogInfoRebuild(p_SourceName, "Validating the indexed documents...", RebuildPhase.WaitForDocumentSourceValidation, RebuildPhaseStatus.Pending);

				try
				{
					IndexCommunication.StopRebuild(rebuildContext);
				}
				catch
				{
					LogInfoRebuild(p_SourceName, "The validation of the indexed documents has failed.", RebuildPhase.WaitForDocumentSourceValidation, RebuildPhaseStatus.Failure);
					throw;
				}
				
				// The end date is recorded only when the stop and validation succeed.
				m_IndexDatabaseProperties.SetDateValue("lastRebuildEndDate", DateTime.UtcNow);
				LogInfoRebuild(p_SourceName, "The validation of the indexed documents is completed.", RebuildPhase.WaitForDocumentSourceValidation, RebuildPhaseStatus.Successful);
			}
			else
			{
				// The phase is left as Crawling with status Pending, so the status reporter does
				// not show this rebuild as failed while the newer rebuild runs.
				LogInfoRebuild(p_SourceName, "Stop rebuild skipped because another rebuild was started.", RebuildPhase.Crawling, RebuildPhaseStatus.Pending);
			}
		}

		private void LogInfoRebuild(string p_SourceName, string p_Message, RebuildPhase p_RebuildPhase, RebuildPhaseStatus p_RebuildPhaseStatus = RebuildPhaseStatus.Pending)
		{
			s_Logger.Info(LoggerUtilities.FormatRebuildTaskMessage(p_SourceName, p_Message));
			m_RebuildStatusReporter.ReportRebuildStatusUpdate(IndexNamesBuilder.GetIndexName(), p_RebuildPhase, p_RebuildPhaseStatus, p_Message);
		}

		private void EnsurePingHomeManagerInitialized()
		{
			if (!m_IsPingHomeManagerInitialized)
			{
				// Needs m_IndexDatabaseProperties, which Initialize creates. If this runs before
				// that, the manager stays null for good, because the flag below is still set.
				if (PingHomeManagerFactory != null && m_IndexDatabaseProperties != null)
				{
					m_PingHomeManager = PingHomeManagerFactory.GetPingHomeManager(m_IndexDatabaseProperties);
				}
				else
				{
					s_Logger.Debug("The PingHomeManagerFactory is not set. Unable to report indexing activities.");
				}

				m_IsPingHomeManagerInitialized = true;
			}
		}

		private void ReportSourceStatistics()
		{
			EnsurePingHomeManagerInitialized();
			if (m_PingHomeManager != null)
			{
				var sourceStatistics = IndexCommunication.GetSourceStatistics(IndexNamesBuilder.BuildSourceName());

				// append indexPermissions flag - notify if permissions are indexed in source
				sourceStatistics.IndexPermissions = (Configuration as AldevelIndexConfiguration)?.SecurityConfiguration.IndexPermissions == true;

				m_PingHomeManager.ReportSourceStatistics(sourceStatistics);
			}
		}

		/// <summary>
		/// The list keeps the crawlers' database order. It holds whatever GetDatabase returns for
		/// each name, including null.
		/// </summary>
		private IEnumerable<IDatabaseWrapper> GetAssociatedDatabases(ISitecoreFactory p_SitecoreFactory)
		{
			var databaseNames = IndexHelperFactory.GetAssociatedDatabaseNames(Crawlers);
			var associatedDatabases = new List<IDatabaseWrapper>();

			// get database from name
			foreach (var databaseName in databaseNames)
			{
				associatedDatabases.Add(p_SitecoreFactory.GetDatabase(databaseName));
			}

			return associatedDatabases;
		}

		#endregion
	}
}
