/*
 * Builds the cloud platform communication object for a search index in two steps. First,
 * CloudCommunicationConfiguration must be set and one Initialize overload called; then
 * CreateCommunication assembles the modules. The full public Initialize constructs the dependency
 * graph from the index configuration and field services. It shares one query helper, thread
 * handler factory, thread handler utility and settings object between the document indexer factory
 * and its rebuild clean-up performer, then hands everything to the internal overload, which stores
 * the factories. CreateCommunication obtains one cloud client for the index's cloud platform
 * configuration and gives it to the admin module, indexer, statistics, organization and
 * permissions handlers.
 */
namespace Aldevel.CloudPlatformClient.Communication
{
  using Aldevel.AbstractLayer.Communication.Index;
  using Aldevel.AbstractLayer.FieldManagement;
  using Aldevel.CloudPlatformClient.Configuration;
  using Aldevel.CloudPlatformClient.DocumentManagement;
  using Aldevel.CloudPlatformClient.IndexAdministration;
  using Aldevel.CloudPlatformClient.OrganizationManagement;
  using Aldevel.CloudPlatformClient.Statistics;
  using Aldevel.CloudPlatformClient.ThreadPool;
  using Aldevel.CloudPlatformClientBase.Communication;
  using Aldevel.Framework;
  using Aldevel.Framework.CNL;
  using Aldevel.Framework.Configuration;
  using Aldevel.Framework.Databases;
  using Aldevel.Framework.Fields;
  using Aldevel.Framework.Items;
  using Aldevel.Framework.Log;
  using Aldevel.Framework.Pipelines;
  using Aldevel.Framework.Synchronization;
  using Aldevel.Framework.Utils;
  using Aldevel.SearchServiceProvider.Rest;
  using System.Collections.Generic;
  using System;
  using System.Reflection;
  using CleanUpAfterRebuild;
  using SecurityProviderManagement;

  /// <summary>
  /// This class creates the Cloud Platform communication for a solution
  /// from the solution configuration.
  /// </summary>
  public class CloudPlatformCommunicationFactory : IIndexCommunicationFactory
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// These fields are set by Initialize and dereferenced by CreateCommunication, so an Initialize
    /// overload must run before any communication is created.
    /// </summary>
    private AldevelIndexConfiguration m_IndexConfiguration;
    private ICloudPlatformAdminModuleFactory m_AdminModuleFactory;
    private ICloudPlatformDocumentIndexerFactory m_DocumentIndexerFactory;
    private IIndexStatisticsFactory m_IndexStatisticsFactory;
    private IIndexNamesBuilder m_IndexNamesBuilder;
    /// <summary>
    /// Assigned only in the internal Initialize overload, which the full public overload reaches.
    /// It is passed to the permissions handler in CreateCommunication.
    /// </summary>
    private IIndexDatabaseProperties m_IndexDatabaseProperties;

    /// <summary>
    /// Gets or sets the Cloud Platform communication properties.
    /// </summary>
    /// <remarks>This parameter is mandatory; it needs to be set BEFORE initializing the factory; otherwise, initialization throws an exception.</remarks>
    public CloudCommunicationConfiguration CloudCommunicationConfiguration { get; set; }

    /// <summary>
    /// Indicates that this factory can create Cloud Platform communication objects.
    /// </summary>
    public bool IsCloud
    {
      // Constant for this factory, whatever configuration it holds.
      get { return true; }
    }

    /// <summary>
    /// Initializes the communication factory from the Aldevel index configuration.
    /// </summary>
    /// <param name="p_IndexConfiguration">The index configuration.</param>
    /// <param name="p_FieldNameTranslator">The field name translator.</param>
    /// <param name="p_FieldFetcherFactory">The field fetcher factory.</param>
    /// <param name="p_IndexDatabaseProperties">The search index database properties service.</param>
    /// <param name="p_AldevelFieldMap">The field map.</param>
    /// <param name="p_UrlUtilities">The URL utilities.</param>
    /// <param name="p_IndexDatabases">The list of database to consume.</param>
    public void Initialize(AldevelIndexConfiguration p_IndexConfiguration, IFieldNameTranslator p_FieldNameTranslator, IFieldFetcherFactory p_FieldFetcherFactory, IIndexDatabaseProperties p_IndexDatabaseProperties, IAldevelFieldMap p_AldevelFieldMap, IUrlUtilities p_UrlUtilities, IEnumerable<IDatabaseWrapper> p_IndexDatabases)
    {
      // All inputs must be non-null. CloudCommunicationConfiguration must also be set already,
      // because it is initialized on the next lines and its SitecoreFactory is read when the
      // indexer factory is built.
      Precondition.NotNull(() => p_IndexConfiguration);
      Precondition.NotNull(() => p_FieldNameTranslator);
      Precondition.NotNull(() => p_FieldFetcherFactory);
      Precondition.NotNull(() => p_IndexDatabaseProperties);
      Precondition.NotNull(() => p_AldevelFieldMap);
      Precondition.NotNull(() => p_UrlUtilities);
      Precondition.NotNull(() => p_IndexDatabases);

      CloudCommunicationConfiguration.Initialize();
      IThreadHandlerFactory threadHandlerFactory = new ThreadHandlerFactory();
      IThreadHandlerUtility threadHandlerUtility = new ThreadHandlerUtility();
      // One query helper, thread handler factory, thread handler utility and settings instance are
      // created here. Each goes to both the document indexer factory and the clean-up performer it
      // receives, so both work with the same objects.
      ISearchQueryHelper searchQueryHelper = new SearchQueryHelper(new RestEndpointConfigurationFactory());
      IAldevelSettings aldevelSettings = new AldevelSettings(new SettingsWrapper());

      // Delegates to the internal overload, which repeats the non-null checks, calls
      // CloudCommunicationConfiguration.Initialize again and stores the factories. The names
      // builder is the one held by the field name translator.
      Initialize(
        p_IndexConfiguration: p_IndexConfiguration,
        p_CloudPlatformAdminModuleFactory: new CloudPlatformAdminModuleFactory(
          p_Configuration: p_IndexConfiguration,
          p_IndexDatabases: p_IndexDatabases,
          p_FieldNameTranslator: p_FieldNameTranslator,
          p_FieldFetcherFactory: p_FieldFetcherFactory,
          p_IndexDatabaseProperties: p_IndexDatabaseProperties,
          p_SitecoreContext: new SitecoreContextWrapper(),
          p_PipelineRunnerHandler: new PipelineRunnerHandler(new PipelineRunner()),
          p_AldevelFieldMap: p_AldevelFieldMap,
          p_UrlUtilities: p_UrlUtilities
        ),
        p_CloudPlatformDocumentIndexerFactory: new CloudPlatformDocumentIndexerFactory(
          p_Configuration: p_IndexConfiguration,
          p_SitecoreFactory: CloudCommunicationConfiguration.SitecoreFactory,
          p_FieldNameTranslator: p_FieldNameTranslator,
          p_AldevelFieldMap: p_AldevelFieldMap,
          p_CloudPlatformDocumentsHandlerFactory: new CloudPlatformDocumentsHandlerFactory(),
          p_ThreadHandlerFactory: threadHandlerFactory,
          p_ThreadHandlerUtility: threadHandlerUtility,
          p_ThreadContextFactory: new ThreadContextFactory(),
          p_AccountFactory: new AccountFactory(),
          p_SearchQueryHelper: searchQueryHelper,
          p_PollerFactory: new PollerFactory(),
          p_CleanUpIndexAfterRebuildPerformer: new CleanUpIndexAfterRebuildPerformer(
            p_SearchQueryHelper: searchQueryHelper,
            p_FieldNameTranslator: p_FieldNameTranslator,
            p_ThreadHandlerFactory: threadHandlerFactory,
            p_ThreadHandlerUtility: threadHandlerUtility,
            p_AldevelSettings: aldevelSettings
          ),
          p_AldevelSettings: aldevelSettings
        ),
        p_IndexStatisticsFactory: new IndexStatisticsFactory(aldevelSettings),
        p_IndexNamesBuilder: p_FieldNameTranslator.IndexNamesBuilder,
        p_IndexDatabaseProperties: p_IndexDatabaseProperties
      );
    }

    /// <summary>
    /// Initializes the communication factory from the factories to use to create the Aldevel index communication classes.
    /// </summary>
    /// <param name="p_IndexConfiguration">The index configuration.</param>
    /// <param name="p_CloudPlatformAdminModuleFactory">The factory to use to create the administration module.</param>
    /// <param name="p_CloudPlatformDocumentIndexerFactory">The factory to use to create the indexer.</param>
    /// <param name="p_IndexStatisticsFactory">The factory to use to create the Index statitics module.</param>
    /// <param name="p_IndexNamesBuilder">The object to use to build the communication names.</param>
    public void Initialize(
      AldevelIndexConfiguration p_IndexConfiguration,
      ICloudPlatformAdminModuleFactory p_CloudPlatformAdminModuleFactory,
      ICloudPlatformDocumentIndexerFactory p_CloudPlatformDocumentIndexerFactory,
      IIndexStatisticsFactory p_IndexStatisticsFactory,
      IIndexNamesBuilder p_IndexNamesBuilder)
    {
      // This overload takes no database properties object, and it checks
      // CloudCommunicationConfiguration with NotNull instead of a message.
      Precondition.NotNull(() => p_IndexConfiguration);
      Precondition.NotNull(() => p_CloudPlatformAdminModuleFactory);
      Precondition.NotNull(() => p_CloudPlatformDocumentIndexerFactory);
      Precondition.NotNull(() => p_IndexStatisticsFactory);
      Precondition.NotNull(() => p_IndexNamesBuilder);
      Precondition.NotNull(() => CloudCommunicationConfiguration);

      // The configuration is initialized before any field is assigned, so if that initialization
      // throws, the fields keep their previous values.
      CloudCommunicationConfiguration.Initialize();

      // Fields are replaced on every call, so a later Initialize switches this factory to the new
      // index configuration and factories.
      m_IndexConfiguration = p_IndexConfiguration;
      m_AdminModuleFactory = p_CloudPlatformAdminModuleFactory;
      m_DocumentIndexerFactory = p_CloudPlatformDocumentIndexerFactory;
      m_IndexStatisticsFactory = p_IndexStatisticsFactory;
      m_IndexNamesBuilder = p_IndexNamesBuilder;
    }

    /// <summary>
    /// Initializes the factory with all required dependencies.
    /// </summary>
    internal void Initialize(
      AldevelIndexConfiguration p_IndexConfiguration,
      ICloudPlatformAdminModuleFactory p_CloudPlatformAdminModuleFactory,
      ICloudPlatformDocumentIndexerFactory p_CloudPlatformDocumentIndexerFactory,
      IIndexStatisticsFactory p_IndexStatisticsFactory,
      IIndexNamesBuilder p_IndexNamesBuilder,
      IIndexDatabaseProperties p_IndexDatabaseProperties)
    {
      Precondition.NotNull(() => p_IndexConfiguration);
      Precondition.NotNull(() => p_CloudPlatformAdminModuleFactory);
      Precondition.NotNull(() => p_CloudPlatformDocumentIndexerFactory);
      Precondition.NotNull(() => p_IndexStatisticsFactory);
      Precondition.NotNull(() => p_IndexNamesBuilder);
      Precondition.NotNull(() => p_IndexDatabaseProperties);
      // Fails with a message naming the required call order when CloudCommunicationConfiguration
      // was not set first.
      Precondition.IsTrue(CloudCommunicationConfiguration != null, "You should set CloudCommunicationConfiguration before calling Initialize().");

      CloudCommunicationConfiguration.Initialize();

      // Each call overwrites all six fields, including the database properties that the
      // permissions handler later reads.
      m_IndexConfiguration = p_IndexConfiguration;
      m_AdminModuleFactory = p_CloudPlatformAdminModuleFactory;
      m_DocumentIndexerFactory = p_CloudPlatformDocumentIndexerFactory;
      m_IndexStatisticsFactory = p_IndexStatisticsFactory;
      m_IndexNamesBuilder = p_IndexNamesBuilder;
      m_IndexDatabaseProperties = p_IndexDatabaseProperties;
    }

    /// <summary>
    /// Creates the Cloud Platform communication for a solution.
    /// </summary>
    /// <returns>The communication instance.</returns>
    public IIndexCommunication CreateCommunication()
    {
      s_Logger.TraceEntering("CreateCommunication");

      // The index's cloud platform configuration selects the client through the client factory
      // held in CloudCommunicationConfiguration. That one client serves every module built below.
      CloudPlatformConfiguration cloudPlatformConfiguration = m_IndexConfiguration.CloudPlatformConfiguration;
      var cloudPlatformClient = CloudCommunicationConfiguration.CloudPlatformClientFactory.GetCloudPlatformClient(cloudPlatformConfiguration);

      // The admin module comes from the factory stored by Initialize, so it is built with the
      // index configuration, databases and field services given there.
      var cloudPlatformAdminModule = m_AdminModuleFactory.CreateAdminModule(cloudPlatformClient);
      var cloudOrganizationHandler = new CloudPlatformOrganizationHandler(cloudPlatformClient);
      // Asked on each call for the index's organization. The answer matters only when no document
      // factory is preset in the configuration.
      var isSecurityProviderCreationAllowed = cloudPlatformClient.IsSecurityProviderCreationAllowed(cloudPlatformConfiguration.OrganizationId);

      // A document factory preset in CloudCommunicationConfiguration takes precedence. Because ??
      // evaluates its right side only when the left is null, the permissions provider is created
      // only in that case, from the index's security configuration and the flag above.
      var cloudIndexableDocumentFactory = CloudCommunicationConfiguration.CloudIndexableDocumentFactory ?? new CloudIndexableDocumentFactory(
          p_CompressedStreamHandler: CloudCommunicationConfiguration.CompressedStreamHandler,
          p_PermissionsProvider: CloudCommunicationConfiguration.PermissionsProviderFactory.CreateProvider(m_IndexConfiguration.SecurityConfiguration, isSecurityProviderCreationAllowed),
          p_SecurityMapper: CloudCommunicationConfiguration.SecurityModelMapper,
          p_AldevelIndexableItemHelper: CloudCommunicationConfiguration.AldevelIndexableItemHelper
        );

      // The indexer and the statistics module get the same client; the indexer also gets the
      // document factory chosen above.
      var cloudDocumentIndexer = m_DocumentIndexerFactory.CreateDocumentIndexer(cloudPlatformClient, cloudIndexableDocumentFactory);
      var indexStatistics = m_IndexStatisticsFactory.CreateIndexStatistics(cloudPlatformClient);
      // The permissions handler uses the security provider name from the names builder and the
      // database properties stored by the internal Initialize overload.
      var permissionsHandler = new ExpandedPermissionsHandler(
          p_SecurityProviderName: m_IndexNamesBuilder.BuildCloudSecurityProviderName(),
          p_Configuration: m_IndexConfiguration,
          p_IndexDatabaseProperties: m_IndexDatabaseProperties,
          p_CloudClient: cloudPlatformClient
        );

      // The organization handler, permissions handler and communication itself are new objects on
      // each call. Job utilities come straight from CloudCommunicationConfiguration.
      CloudPlatformCommunication communication = new CloudPlatformCommunication(
          p_CloudPlatformAdminModule: cloudPlatformAdminModule,
          p_CloudPlatformDocumentIndexer: cloudDocumentIndexer,
          p_CloudPlatformOrganizationHandler: cloudOrganizationHandler,
          p_IndexStatistics: indexStatistics,
          p_JobUtilities: CloudCommunicationConfiguration.JobUtilities,
          p_ExpandedPermissionsHandler: permissionsHandler
        );

      s_Logger.TraceExiting("CreateCommunication");
    
      return communication;
    }
  }
  
}
