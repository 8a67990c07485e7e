using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Web;
using Aldevel.AbstractLayer.Exceptions;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.ForeignKeys;
using Aldevel.AbstractLayer.License;
using Aldevel.AbstractLayer.RankingManagement;
using Aldevel.AbstractLayer.TopResults;
using Aldevel.AdminService;
using Aldevel.Framework.Encryption;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Configuration.ForeignKeys;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Aldevel.Framework.Rebuild;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing.Logging;

namespace Aldevel.AbstractLayer.Communication.CES
{
  /// <summary>
  /// This class contains methods that are required to setup the CES with the Aldevel Sitecore Search Provider.
  /// </summary>
  public class AdminModule : IAdminModule
  {
    #region Constants

    private const string SITECORE_COLLECTION_DESCRIPTION = "Collection used for the Sitecore Search Provider.";

    #endregion

    #region Fields

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly AldevelIndexConfiguration m_IndexConfiguration;
    private readonly IAdminServiceClient m_AdminServiceClient;
    private readonly IAdminModuleDocumentTypesSetHandler m_AdminModuleDocumentTypesSetHandler;
    private readonly IAdminModuleFieldsHandler m_AdminModuleFieldsHandler;
    private readonly IAdminModuleLicenseHandler m_AdminModuleLicenseHandler;
    private readonly IAdminModuleRankingHandler m_AdminModuleRankingHandler;
    private readonly string m_CollectionName;
    private readonly IForeignKeysHandler m_ForeignKeysHandler;
    private readonly IFieldNameTranslator m_FieldNameTranslator;
    private readonly IEncryptionKeys m_EncryptionKeys;
    private readonly IUrlUtilities m_UrlUtilities;
    private readonly IRebuildStatusReporter m_RebuildStatusReporter;
    private string m_BinaryDataFetcherWebServiceUri;
    private readonly SourceStatistics m_IndexStatistics;
    private readonly string m_ServerUrl;
    private string m_SitecoreAdminUsername;
    private string m_SitecoreAdminPassword;
    private readonly bool m_SkipFirstTimeSetupCheck;
    private readonly string m_QueueName;
    private readonly string m_QueueUri;
    private readonly TimeSpan m_RequirementsInvalidateDelay;
    private readonly ISetupRequirementsMonitor m_SetupRequirementsMonitor;

    #endregion

    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    /// <param name="p_Configuration">The Aldevel configuration.</param>
    /// <param name="p_QueueName">Name of the queue.</param>
    /// <param name="p_AdminServiceClient">The CES admin client to access the administration service.</param>
    /// <param name="p_AdminModuleDocumentTypesSetHandler">Sets the document types information.</param>
    /// <param name="p_AdminModuleFieldsHandler">Sets the fields information.</param>
    /// <param name="p_AdminModuleLicenseHandler">Sets the license.</param>
    /// <param name="p_AdminModuleRankingHandler">Sets the ranking information.</param>
    /// <param name="p_ForeignKeysHandler">Sets the foreign keys.</param>
    /// <param name="p_AdminModuleTopResultsHandler">Sets the top results information.</param>
    /// <param name="p_FieldNameTranslator">The fields name translator.</param>
    /// <param name="p_EncryptionKeys">The encryption keys.</param>
    /// <param name="p_UrlUtilities">The URL util class</param>
    public AdminModule(AldevelIndexConfiguration p_Configuration, string p_QueueName, IAdminServiceClient p_AdminServiceClient,
                       IAdminModuleDocumentTypesSetHandler p_AdminModuleDocumentTypesSetHandler, IAdminModuleFieldsHandler p_AdminModuleFieldsHandler,
                       IAdminModuleLicenseHandler p_AdminModuleLicenseHandler, IAdminModuleRankingHandler p_AdminModuleRankingHandler,
                       IForeignKeysHandler p_ForeignKeysHandler, IAdminModuleTopResultsHandler p_AdminModuleTopResultsHandler,
                       IFieldNameTranslator p_FieldNameTranslator, IEncryptionKeys p_EncryptionKeys, IUrlUtilities p_UrlUtilities)
        : this(p_Configuration, p_QueueName, p_AdminServiceClient,
               p_AdminModuleDocumentTypesSetHandler, p_AdminModuleFieldsHandler,
               p_AdminModuleLicenseHandler, p_AdminModuleRankingHandler,
               p_ForeignKeysHandler, p_AdminModuleTopResultsHandler,
               p_FieldNameTranslator, p_EncryptionKeys,
               p_UrlUtilities, new SetupRequirementsMonitorFactory(),
               new RebuildStatusReporter())
    {
    }

    internal AdminModule(AldevelIndexConfiguration p_Configuration, string p_QueueName, IAdminServiceClient p_AdminServiceClient,
      IAdminModuleDocumentTypesSetHandler p_AdminModuleDocumentTypesSetHandler, IAdminModuleFieldsHandler p_AdminModuleFieldsHandler,
      IAdminModuleLicenseHandler p_AdminModuleLicenseHandler, IAdminModuleRankingHandler p_AdminModuleRankingHandler,
      IForeignKeysHandler p_ForeignKeysHandler, IAdminModuleTopResultsHandler p_AdminModuleTopResultsHandler,
      IFieldNameTranslator p_FieldNameTranslator, IEncryptionKeys p_EncryptionKeys, IUrlUtilities p_UrlUtilities, ISetupRequirementsMonitorFactory p_SetupRequirementsMonitorFactory, IRebuildStatusReporter p_RebuildStatusReporter)
    {
      s_Logger.TraceEntering("AdminModule");

      Precondition.NotNull(p_Configuration, () => p_Configuration);
      Precondition.NotNull(p_AdminServiceClient, () => p_AdminServiceClient);
      Precondition.NotNull(p_AdminModuleDocumentTypesSetHandler, () => p_AdminModuleDocumentTypesSetHandler);
      Precondition.NotNull(p_AdminModuleFieldsHandler, () => p_AdminModuleFieldsHandler);
      Precondition.NotNull(p_AdminModuleLicenseHandler, () => p_AdminModuleLicenseHandler);
      Precondition.NotNull(p_AdminModuleRankingHandler, () => p_AdminModuleRankingHandler);
      Precondition.NotNull(p_ForeignKeysHandler, () => p_ForeignKeysHandler);
      Precondition.NotNull(p_AdminModuleTopResultsHandler, () => p_AdminModuleTopResultsHandler);
      Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);
      Precondition.NotNull(p_EncryptionKeys, () => p_EncryptionKeys);
      Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);
      Precondition.NotEmpty(p_Configuration.SitecoreUsername, () => p_Configuration.SitecoreUsername);
      Precondition.NotEmpty(p_Configuration.SitecorePassword, () => p_Configuration.SitecorePassword);
      Precondition.NotEmpty(p_QueueName, () => p_QueueName);
      Precondition.NotEmpty(p_Configuration.QueueUri, () => p_Configuration.QueueUri);
      Precondition.NotEmpty(p_Configuration.CollectionName, () => p_Configuration.CollectionName);
      Precondition.NotNull(p_SetupRequirementsMonitorFactory, () => p_SetupRequirementsMonitorFactory);
      Precondition.NotNull(p_RebuildStatusReporter, () => p_RebuildStatusReporter);

      m_IndexConfiguration = p_Configuration;
      m_AdminServiceClient = p_AdminServiceClient;
      m_AdminModuleDocumentTypesSetHandler = p_AdminModuleDocumentTypesSetHandler;
      m_AdminModuleFieldsHandler = p_AdminModuleFieldsHandler;
      m_AdminModuleLicenseHandler = p_AdminModuleLicenseHandler;
      m_AdminModuleRankingHandler = p_AdminModuleRankingHandler;
      m_CollectionName = p_Configuration.CollectionName;
      m_ForeignKeysHandler = p_ForeignKeysHandler;
      m_FieldNameTranslator = p_FieldNameTranslator;
      m_EncryptionKeys = p_EncryptionKeys;
      m_UrlUtilities = p_UrlUtilities;
      m_RebuildStatusReporter = p_RebuildStatusReporter;
      m_ServerUrl = p_Configuration.ServerUrl;
      m_BinaryDataFetcherWebServiceUri = p_Configuration.SitecoreWebServiceUri;
      m_SitecoreAdminUsername = p_Configuration.SitecoreUsername;
      m_SitecoreAdminPassword = p_Configuration.SitecorePassword;
      m_QueueName = p_QueueName;
      m_QueueUri = p_Configuration.QueueUri;
      m_SkipFirstTimeSetupCheck = p_Configuration.SkipFirstTimeSetupCheck;
      m_RequirementsInvalidateDelay = TimeSpan.FromSeconds(p_Configuration.RequirementsInvalidateDelay);
      m_IndexStatistics = new SourceStatistics();
      m_SetupRequirementsMonitor = p_SetupRequirementsMonitorFactory.Create(m_AdminModuleFieldsHandler.IndexDatabaseProperties);

      s_Logger.TraceExiting("AdminModule");
    }

    #endregion

    #region Methods

    public int GetCommunicationHashCode()
    {
      // Combines the admin service's communication hash with the queue URI, so a change to either
      // endpoint yields a different value; a null queue URI is treated as empty rather than
      // throwing.
      return m_IndexConfiguration.AdminServiceConfiguration.GetCommunicationHashCode() ^ (m_IndexConfiguration.QueueUri ?? "").GetHashCode();
    }

    /// <summary>
    /// Gets the service statistics
    /// </summary>
    /// <returns>The service statistics</returns>
    public SourceStatistics GetSourceStatistics()
    {
      // The statistics are fetched from the admin service only while the build number is still
      // zero, so after the first successful call the document count and mirror count are cached
      // for the life of this instance and not refreshed.
      if (m_IndexStatistics.CesBuildNumber == 0)
      {
        AdminService.AdminService.SystemStatistics systemStatistics = m_AdminServiceClient.GetStatistics();
        m_IndexStatistics.NumberOfDocuments = systemStatistics.MasterInstance.NumberOfDocuments;
        m_IndexStatistics.CesBuildNumber = systemStatistics.MasterInstance.CesBuildNumber;
        m_IndexStatistics.NumberOfMirrors = systemStatistics.Mirrors.Count;
      }
      return m_IndexStatistics;
    }

    /// <summary>
    /// Initialize the fields cache
    /// </summary>
    public void InitializeFieldsCache(string p_IndexName)
    {
      Precondition.NotEmpty(p_IndexName, () => p_IndexName);

      m_AdminModuleFieldsHandler.InitializeFieldsCache(p_IndexName);
    }

    /// <summary>
    /// Initialize CES
    /// </summary>
    public void InitializeCes()
    {
      s_Logger.TraceEntering("InitializeCes");

      if (m_SkipFirstTimeSetupCheck)
      {
        s_Logger.Debug("Validation of CES First Time Setup is disabled.");
      }
      else
      {
        // Runs first-time setup only when the server reports it has not been done yet.
        if (!m_AdminServiceClient.IsFirstTimeSetupDone())
        {
          m_AdminServiceClient.PerformFirstTimeSetup();
        }

        try
        {
          // The text itself is discarded; the call only checks that a licence can be read.
          m_AdminServiceClient.GetCesLicenseText();
        }
        // The CGLFile::FileCannotOpenException can happen rarely when the database belong to an expired license
        catch (System.ServiceModel.FaultException faultException)
        {
          s_Logger.Error("An exception occurred while retrieving the CES license. Probably because the license isn't set yet.", faultException);
          // Only a fault whose message names the file-open exception falls back to the default
          // licence; any other fault is rethrown after being logged.
          if (faultException.Message.Contains("CGLFile::FileCannotOpenException"))
            m_AdminModuleLicenseHandler.SetDefaultLicense();
          else
            throw;
        }
      }

      s_Logger.TraceExiting("InitializeCes");
    }

    /// <summary>
    /// Initializes Search API
    /// </summary>
    public void InitializeSearchApi()
    {
      s_Logger.TraceEntering("InitializeSearchApi");

      if (m_SkipFirstTimeSetupCheck)
      {
        s_Logger.Debug("Initialization of the SearchAPIService, as part of the CES First Time Setup, is disabled.");
      }
      else
      {
        m_AdminServiceClient.ConfigureSearchApiService();
      }

      s_Logger.TraceExiting("InitializeSearchApi");
    }

    /// <summary>
    /// Updates the Aldevel Enterprise Search Service required for the source to function correctly. If the source doesn't exists, it will be created. The source attributes are then synchronized.
    /// </summary>
    /// <param name="p_ServerUrl">The Sitecore server URL.<br/>Example: https://sitecore.MyDomain.com</param>
    /// <param name="p_TargetSite">The target Sitecore site.<br/>Example: website</param>
    /// <param name="p_ExpandUsers">When set to true, the security provider does Sitecore virtual user expansion.</param>
    /// <param name="p_ForeignKeysConfiguration">The foreign keys settings.</param>
    /// <param name="p_RankingIgnoredFields">The fields that will be taken in account in the rank.</param>
    public void SetUpRequirements(string p_ServerUrl, string p_TargetSite, bool p_ExpandUsers, ForeignKeysConfiguration p_ForeignKeysConfiguration, IList<string> p_RankingIgnoredFields)
    {
      s_Logger.TraceEntering("SetUpRequirements");

      Precondition.NotEmpty(p_TargetSite, () => p_TargetSite);

      // First, get the needed parameters and validate the license
      string sourceName = m_FieldNameTranslator.IndexNamesBuilder.BuildSourceName();

      // The licence is updated and its expiry recorded on every call, before the recent-sync
      // check, so the statistics carry the expiry even when synchronization is skipped.
      m_IndexStatistics.CesLicenseExpirationDate = m_AdminModuleLicenseHandler.UpdateLicenseWhenRequired();
      m_IndexStatistics.SourceName = sourceName;
      // The the source has not been updated recently...
      if (ShouldSetupRequirements())
      {
        try
        {
          // The check is repeated after entering the monitor because another process may have
          // completed setup while this one waited. Without the second check the whole
          // synchronization would run twice.
          m_SetupRequirementsMonitor.EnterSetupRequirements();
          //...we execute the source synchronization and recheck after entering the setup requirements, in order to avoid duplicated setup requirements execution
          //...across processes.
          if (ShouldSetupRequirements())
          {
            LogInfoSetupRequirements(sourceName, "Synchronizing source...");
            IIndexNamesBuilder indexNamesBuilder = m_FieldNameTranslator.IndexNamesBuilder;

            // Read before the collection is created, so the comparison below still sees the
            // collection name used by the previous synchronization.
            string l_LastUpdatedCollectionName =
              m_AdminModuleFieldsHandler.IndexDatabaseProperties.GetStringValue("lastUpdatedCollectionName");

            var l_CollectionNames = m_AdminServiceClient.GetCollectionNames();

            // We create or update the collection
            CreateCollection(GetCollectionConfiguration(), l_CollectionNames);

            // Remove the previous source and collection
            if (CollectionNameChanged(l_LastUpdatedCollectionName, l_CollectionNames))
            {
              m_AdminServiceClient.RemoveSource(sourceName, l_LastUpdatedCollectionName);
              if (!m_AdminServiceClient.GetSourceNames(l_LastUpdatedCollectionName).Any())
              {
                m_AdminServiceClient.RemoveCollection(l_LastUpdatedCollectionName);
              }
            }
            // Recorded right after the cleanup so the next synchronization compares against the
            // current collection name.
            m_AdminModuleFieldsHandler.IndexDatabaseProperties.SetStringValue("lastUpdatedCollectionName",
              m_CollectionName);

            string fieldSetName = indexNamesBuilder.BuildFieldSetName();
            // Throws MissingCrawlerException before any document type, field or ranking update if
            // no allowed queue crawler exists.
            string crawlerName = GetQueueCrawlerConfiguration().Name;

            //The first time we process a source, we need to update document types, fields, ranking and this, in this order
            //We then need to create a source.
            m_AdminModuleDocumentTypesSetHandler.Update();
            m_AdminModuleFieldsHandler.UpdateFieldSetAndFields(fieldSetName, indexNamesBuilder.GetIndexName(), p_ForeignKeysConfiguration);
            m_AdminModuleRankingHandler.UpdateRanking(p_RankingIgnoredFields);
            m_ForeignKeysHandler.UpdateForeignKeys(p_ForeignKeysConfiguration);

            AdminService.AdminService.SourceConfig sourceConfig = GetSourceConfig(sourceName, fieldSetName, crawlerName, p_ServerUrl, p_TargetSite, p_ExpandUsers);

            CreateSource(sourceConfig);

            // We keep a record that this source and collection is updated
            m_SetupRequirementsMonitor.SetupRequirementsCompleted();
            LogInfoSetupRequirements(sourceName, "Source synchronized.");
          }
        }
        finally
        {
          // Always leaves the monitor, even when a step throws, so later callers are not blocked.
          m_SetupRequirementsMonitor.ExitSetupRequirements();
        }
      }
      else
      {
        LogInfoSetupRequirements(sourceName, "Source was synchronized recently. Skipping synchronization.");
      }

      s_Logger.TraceExiting("SetUpRequirements");
    }

    /// <summary>
    /// Update the user identity
    /// </summary>
    /// <param name="p_Username">The Sitecore username</param>
    /// <param name="p_Password">The Sitecore password</param>
    public void UpdateUserIdentity(string p_Username, string p_Password)
    {
      s_Logger.TraceEntering("UpdateUserIdentity");

      Precondition.NotEmpty(p_Username, () => p_Username);
      Precondition.NotEmpty(p_Password, () => p_Password);

      // The new credentials are kept in fields so later source configurations built by
      // GetUserIdentity use them too.
      m_SitecoreAdminUsername = p_Username;
      m_SitecoreAdminPassword = p_Password;

      m_AdminServiceClient.UpdateUserIdentity(GetUserIdentity());

      s_Logger.TraceExiting("UpdateUserIdentity");
    }

    /// <summary>
    /// Refreshes the Aldevel Enterprise Search security cache.
    /// </summary>
    public void RefreshSecurityCache()
    {
      s_Logger.TraceEntering("RefreshSecurityCache");
      m_AdminServiceClient.UpdateSecurityCache(false);
      s_Logger.TraceExiting("RefreshSecurityCache");
    }

    /// <summary>
    /// Refreshes a single entity in the Aldevel Enterprise Search caching system.
    /// </summary>
    /// <param name="p_Name">The source name.</param>
    /// <param name="p_Type">The type of entity to update. Currently unused; serves as a placeholder for when CES supports providing the entity type.</param>
    /// <param name="p_SecurityProviderName">The security provider name.</param>
    public void UpdateSecurityCacheEntity(string p_Name, string p_Type, string p_SecurityProviderName)
    {
      s_Logger.TraceEntering("UpdateSecurityCacheEntity");

      Precondition.NotEmpty(p_Name, () => p_Name);
      Precondition.NotEmpty(p_Type, () => p_Type);
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      m_AdminServiceClient.UpdateSecurityEntity(p_Name, p_Type, p_SecurityProviderName);

      s_Logger.TraceExiting("UpdateSecurityCacheEntity");
    }

    /// <summary>
    /// Gets the names of all collections available on the index.
    /// </summary>
    /// <returns>An array containing the available collection names.</returns>
    public IEnumerable<string> GetCollectionNames()
    {
      return m_AdminServiceClient.GetCollectionNames();
    }

    /// <summary>
    /// Returns the number of available fields in a field set.
    /// </summary>
    /// <param name="p_FieldSetName">The name of the field set to check.</param>
    /// <returns>The number of available fields.</returns>
    public int GetNumberOfFields(string p_FieldSetName)
    {
      Precondition.NotEmpty(p_FieldSetName, () => p_FieldSetName);

      return m_AdminServiceClient.GetNumberOfFields(p_FieldSetName);
    }

    /// <summary>
    /// Gets the number of documents indexed in a source in CES.
    /// </summary>
    /// <param name="p_SourceName">The source name</param>
    /// <returns>The number of documents indexed in a source in CES.</returns>
    public int GetNumberOfDocuments(string p_SourceName)
    {
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);
      return m_AdminServiceClient.GetNumberOfDocuments(p_SourceName);
    }

    public int GetNumberOfDocumentsToDelete(string p_SourceName)
    {
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);

      return m_AdminServiceClient.GetNumberOfDocumentsToDelete(p_SourceName);
    }
    public void InvalidateSetupRequirements()
    {
      m_SetupRequirementsMonitor.InvalidateSetupRequirements();
    }

    /// <summary>
    /// Checks if a security provider is present on the index.
    /// </summary>
    /// <param name="p_SecurityProviderName">The security provider name.</param>
    /// <returns><b>True</b> when the security provider is present; otherwise <b>False</b>.</returns>
    [Obsolete("Use IsSecurityProviderPresent(p_SecurityProviderName, p_SecurityProviderType) instead.")]
    public bool IsSecurityProviderPresent(string p_SecurityProviderName)
    {
      s_Logger.TraceEntering("IsSecurityProviderPresent");

      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      bool returnValue = m_AdminServiceClient.GetSecurityProviderInformation(p_SecurityProviderName) != null;

      s_Logger.TraceExiting("IsSecurityProviderPresent");
      return returnValue;
    }

    /// <summary>
    /// Checks if a security provider is present on the index.
    /// </summary>
    /// <param name="p_SecurityProviderName">The security provider name.</param>
    /// <param name="p_SecurityProviderType">The security provider type.</param>
    /// <returns><b>True</b> when the security provider is present; otherwise <b>False</b>.</returns>
    public bool IsSecurityProviderPresent(string p_SecurityProviderName, string p_SecurityProviderType)
    {
      s_Logger.TraceEntering("IsSecurityProviderPresent");

      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);
      Precondition.NotEmpty(p_SecurityProviderType, () => p_SecurityProviderType);

      var securityProvider = m_AdminServiceClient.GetSecurityProviderInformation(p_SecurityProviderName);
      bool returnValue = (securityProvider != null && StringUtilities.EqualsIgnoreCase(securityProvider.TypeName, p_SecurityProviderType));

      s_Logger.TraceExiting("IsSecurityProviderPresent");
      return returnValue;
    }

    /// <summary>
    /// Checks if a security provider is healthy or not.
    /// </summary>
    /// <param name="p_SecurityProviderName">The security provider name.</param>
    /// <returns><b>True</b> when the security provider is healthy; otherwise <b>False</b>.</returns>
    public bool IsSecurityProviderHealthy(string p_SecurityProviderName)
    {
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);
      return m_AdminServiceClient.IsSecurityProviderHealthy(p_SecurityProviderName);
    }

    /// <summary>
    /// Checks if the content of a source is still building.
    /// </summary>
    /// <param name="p_SourceName">The source name</param>
    /// <returns><c>True</c> when the source content is still building; otherwise returns <c>False</c>.</returns>
    public bool IsSourceOutdated(string p_SourceName)
    {
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);

      return m_AdminServiceClient.IsSourceOutdated(p_SourceName);
    }
    private bool CollectionNameChanged(string p_LastUpdatedCollectionName, IEnumerable<string> p_CollectionNames)
    {
      // Ordinal comparison, so a name differing only in case counts as changed. True only when the
      // old collection still exists; a missing or null previous name never triggers removal.
      return !String.Equals(m_CollectionName, p_LastUpdatedCollectionName, StringComparison.Ordinal) &&
             p_CollectionNames.Any(collection => String.Equals(collection, p_LastUpdatedCollectionName, StringComparison.Ordinal));
    }

    private bool AreParametersUpToDate(AdminService.AdminService.SecurityProviderConfig p_NewConfiguration, AdminService.AdminService.SecurityProviderInformation p_CurrentConfiguration)
    {
      // Returns false when either configuration is null; otherwise it returns true only if every
      // new parameter exists with an equal value. Extra parameters already on the server are
      // ignored.
      bool areAllParameterUpToDate = false;
      if ((p_NewConfiguration != null) && (p_CurrentConfiguration != null))
      {
        areAllParameterUpToDate = true;
        foreach (var newParameter in p_NewConfiguration.Parameters)
        {
          // Parameter names are compared with the default, case-sensitive Equals.
          var currentParameter = p_CurrentConfiguration.Parameters.FirstOrDefault(parameter => parameter.Name.Equals(newParameter.Key));
          if ((currentParameter == null) || (!currentParameter.Value.Equals(newParameter.Value)))
          {
            areAllParameterUpToDate = false;
            break;
          }
        }
      }
      return areAllParameterUpToDate;
    }

    /// <summary>
    /// Creates the index collection if it doesn't already exists.
    /// </summary>
    /// <param name="p_CollectionConfig">Configuration of the collection</param>
    private void CreateCollection(AdminService.AdminService.CollectionConfig p_CollectionConfig, IEnumerable<string> p_CollectionNames)
    {
      s_Logger.TraceEntering("CreateCollection");

      string collectionName = p_CollectionConfig.Name;

      // Here the match ignores case, unlike CollectionNameChanged.
      if (p_CollectionNames.Any(name => name.Equals(collectionName, StringComparison.OrdinalIgnoreCase)))
      {
        s_Logger.Info("Using existing collection '{0}'.", collectionName);
        m_IndexStatistics.NumberOfCollections = p_CollectionNames.Count();
      }
      else
      {
        s_Logger.Info("Creating collection '{0}'.", p_CollectionConfig.Name);
        // The count is set before the creation call, so it already includes the new collection
        // even if creation fails.
        m_IndexStatistics.NumberOfCollections = p_CollectionNames.Count() + 1;
        m_AdminServiceClient.CreateCollection(p_CollectionConfig);
      }

      s_Logger.TraceExiting("CreateCollection");
    }

    /// <summary>
    /// Creates the Aldevel source or synchronizes it with the latest settings.
    /// </summary>
    /// <param name="p_SourceConfig">The source parameters</param>
    private void CreateSource(AdminService.AdminService.SourceConfig p_SourceConfig)
    {
      s_Logger.TraceEntering("CreateSource");

      // Only the first security provider of the source configuration is used; GetSourceConfig
      // always builds exactly one.
      AdminService.AdminService.SecurityProviderConfig securityProviderConfig = p_SourceConfig.SecurityProviders.First().Value;

      string sourceName = p_SourceConfig.SourceName;

      m_IndexStatistics.SourceName = sourceName;

      IEnumerable<string> sourceNames = m_AdminServiceClient.GetSourceNames(m_CollectionName);
      if (sourceNames.Any(name => name.Equals(sourceName, StringComparison.OrdinalIgnoreCase)))
      {
        s_Logger.Info("Using existing source '{0}'.", sourceName);
        m_IndexStatistics.NumberOfSourcesInCollection = sourceNames.Count();

        // We check the source infos
        AdminService.AdminService.SecurityProviderInformation currentSecurityProviderConfiguration = m_AdminServiceClient.GetSecurityProviderInformation(securityProviderConfig.Name);
        // A null result means no provider of that name exists on the server, so it is added
        // instead of updated.
        if (currentSecurityProviderConfiguration == null)
        {
          // This source provider is not present on the index, which also imply that the source and the collection dosen't exist
          m_AdminServiceClient.AddSecurityProvider(securityProviderConfig);
        }
        else if (!EnsureSecurityProviderTypeIsCorrect(securityProviderConfig, currentSecurityProviderConfiguration) ||
                 !EnsureSecurityProviderConfigurationIsUpToDate(securityProviderConfig, currentSecurityProviderConfiguration))
        {
          // Something in the currentSecurityProviderConfiguration isn't right, it has to be re-set.
          m_AdminServiceClient.UpdateSecurityProvider(securityProviderConfig);
        }
        // The user identity and security provider IDs are resolved on the server and added to the
        // parameters before comparing, so the comparison sees the same keys the server stores.
        var userIdentity = securityProviderConfig.UserIdentities.First().Value;
        SetSourceUserIdentity(p_SourceConfig, userIdentity);
        SetSourceSecurityProvider(p_SourceConfig, securityProviderConfig.Name);

        AdminService.AdminService.SourceConfig currentSourceConfiguration = m_AdminServiceClient.GetSourceConfiguration(sourceName);

        if (!EnsureSourceConfigurationIsUpToDate(p_SourceConfig, currentSourceConfiguration))
        {
          s_Logger.Info("Configuration of the source {0} is currently outdated.", sourceName);
          // Live monitoring is turned off around the configuration update and turned back on right
          // after it.
          m_AdminServiceClient.DisableLiveMonitoring(sourceName);
          m_AdminServiceClient.UpdateSourceConfiguration(sourceName, p_SourceConfig);
          m_AdminServiceClient.EnableLiveMonitoring(sourceName);
        }

        // An existing source that is down is restarted; a source in any other status is left as
        // is.
        if (m_AdminServiceClient.GetSourceStatus(sourceName) == AdminService.AdminService.SourceStatus.DOWN)
        {
          s_Logger.Info("Source {0} is not started at the moment.", sourceName);
          StartSource(sourceName);
        }
      }
      else
      {
        s_Logger.Info("Creating source '{0}'.", p_SourceConfig.SourceName);
        // A new source gets only the user identity ID. The security provider ID is not added,
        // since the provider is created along with the source.
        m_IndexStatistics.NumberOfSourcesInCollection = sourceNames.Count() + 1;
        m_AdminServiceClient.CreateSource(p_SourceConfig, m_CollectionName);
        var userIdentity = securityProviderConfig.UserIdentities.First().Value;
        SetSourceUserIdentity(p_SourceConfig, userIdentity);
        // The source is updated again after creation so that the user identity ID, known only once
        // the identity exists on the server, reaches the source.
        m_AdminServiceClient.UpdateSourceConfiguration(sourceName, p_SourceConfig);
        StartSource(sourceName);
      }

      s_Logger.TraceExiting("CreateSource");
    }

    private void EnsureBinaryDataFetcherWebServiceUri()
    {
      // Built only when no URI was configured; once built, it is kept for later calls.
      if (String.IsNullOrEmpty(m_BinaryDataFetcherWebServiceUri))
      {
        // Falls back to the URL of the current server when no server URL is configured.
        string serverUrl = String.IsNullOrEmpty(m_ServerUrl) ? m_UrlUtilities.GetServerUrl() : m_ServerUrl;

        serverUrl = StringUtilities.EnsureEndsWithSlash(serverUrl);
        // The path is appended after EnsureEndsWithSlash, so the result contains a double slash
        // after the host.
        m_BinaryDataFetcherWebServiceUri = serverUrl + "/sitecore%20modules/Web/Aldevel/WebService/SitecoreWebService.asmx";
      }
    }

    private bool EnsureSecurityProviderTypeIsCorrect(AdminService.AdminService.SecurityProviderConfig p_NewSecurityProviderConfiguration, AdminService.AdminService.SecurityProviderInformation p_CurrentSecurityProviderConfiguration)
    {
      return p_CurrentSecurityProviderConfiguration.TypeName == p_NewSecurityProviderConfiguration.TypeName;
    }

    private bool EnsureSecurityProviderConfigurationIsUpToDate(AdminService.AdminService.SecurityProviderConfig p_NewConfiguration, AdminService.AdminService.SecurityProviderInformation p_CurrentConfiguration)
    {
      bool _AreParametersUpToDate = AreParametersUpToDate(p_NewConfiguration, p_CurrentConfiguration);
      bool _IsUserIdentityUpToDate = IsUserIdentityUpToDate(p_NewConfiguration, p_CurrentConfiguration);

      // The checks are evaluated eagerly; both already return false on a null current
      // configuration.
      return (p_CurrentConfiguration != null) && _AreParametersUpToDate && _IsUserIdentityUpToDate;
    }

    private bool EnsureSourceConfigurationIsUpToDate(AdminService.AdminService.SourceConfig p_NewConfiguration, AdminService.AdminService.SourceConfig p_CurrentConfiguration)
    {
      // A different document types set name marks the source outdated without looking at the
      // parameters.
      bool areAllParameterUpToDate = p_CurrentConfiguration.DocumentTypesSetName == p_NewConfiguration.DocumentTypesSetName;
      if (areAllParameterUpToDate)
      {
        foreach (KeyValuePair<string, string> newParameter in p_NewConfiguration.Parameters)
        {
          string key;
          // The lookup result is the current value despite its name. Values are compared
          // culture-invariantly, so letter case matters, and a missing key counts as outdated.
          if ((!p_CurrentConfiguration.Parameters.TryGetValue(newParameter.Key, out key)) || !newParameter.Value.Equals(key, StringComparison.InvariantCulture))
          {
            areAllParameterUpToDate = false;
            break;
          }
        }
      }

      return areAllParameterUpToDate;
    }

    private bool IsUserIdentityUpToDate(AdminService.AdminService.SecurityProviderConfig p_NewConfiguration, AdminService.AdminService.SecurityProviderInformation p_CurrentConfiguration)
    {
      bool isUserIdentityUpToDate = false;

      if ((p_NewConfiguration != null) && (p_CurrentConfiguration != null))
      {
        // Update the security provider identity if this one has changed
        var currentParameter = p_CurrentConfiguration.Parameters.FirstOrDefault(p => p.Name == "UserIdentity");
        // Without a "UserIdentity" parameter on the server the identity is treated as outdated.
        if (currentParameter != null)
        {
          int identityReferenceInCes;
          // An unparsable value leaves the ID at zero, which then fails to match any real identity
          // ID.
          int.TryParse(currentParameter.Value, out identityReferenceInCes);
          isUserIdentityUpToDate = IsUserIdentityUpToDate(p_NewConfiguration.UserIdentities.First().Value, identityReferenceInCes);
        }
      }

      return isUserIdentityUpToDate;
    }

    private AdminService.AdminService.CollectionConfig GetCollectionConfiguration()
    {
      s_Logger.TraceEntering("GetCollectionConfiguration");

      var collectionConfig = new AdminService.AdminService.CollectionConfig();
      collectionConfig.Description = SITECORE_COLLECTION_DESCRIPTION;
      collectionConfig.Name = m_CollectionName;
      collectionConfig.Permissions = new List<AdminService.AdminService.PermissionConfig>();

      s_Logger.TraceExiting("GetCollectionConfiguration");

      return collectionConfig;
    }

    /// <summary>
    /// Retrieves the Queue crawler.
    /// </summary>
    /// <returns>The Queue crawler.</returns>
    private AdminService.AdminService.CrawlerConfig GetQueueCrawlerConfiguration()
    {
      s_Logger.TraceEntering("GetQueueCrawlerConfiguration");

      // We take the first crawler which match Queue.
      List<AdminService.AdminService.CrawlerConfig> crawlerConfigs = m_AdminServiceClient.GetCrawlerConfigurations();
      List<AdminService.AdminService.CrawlerConfig> allowedCrawlers = m_AdminServiceClient.GetAllowedCrawlers();
      var queueCrawler = crawlerConfigs.FirstOrDefault(IsQueueCrawler);
      // The crawler must be both configured and allowed; either missing raises the exception.
      bool queueCrawlerIsAllowed = allowedCrawlers.Any(IsQueueCrawler);

      if ((queueCrawler == null) || !queueCrawlerIsAllowed)
      {
        throw new MissingCrawlerException("The queue crawler is either missing or denied in the CES license.");
      }

      s_Logger.TraceExiting("GetQueueCrawlerConfiguration");

      return queueCrawler;
    }

    /// <summary>
    /// Sitecore security provider configuration
    /// </summary>
    /// <returns>Sitecore security provider configuration</returns>
    private AdminService.AdminService.SecurityProviderConfig GetSitecoreSecurityProviderConfiguration(AdminService.AdminService.UserIdentityConfig p_UserIdentityConfig, string p_SecurityProviderName, string p_ServerUrl, string p_TargetSiteName, bool p_ExpandUsers)
    {
      s_Logger.TraceEntering("GetSitecoreSecurityProviderConfiguration");

      var securityProviderConfig = new AdminService.AdminService.SecurityProviderConfig()
      {
        DllName = "Aldevel.CES.CustomCrawlers.Sitecore2.dll",
        Name = p_SecurityProviderName,
        TypeName = "Sitecore"
      };

      securityProviderConfig.UserIdentities = new Dictionary<string, AdminService.AdminService.UserIdentityConfig> { { "UserIdentity", p_UserIdentityConfig } };
      securityProviderConfig.CascadingSecurityProviders = new Dictionary<string, string> { { "ActiveDirectorySecurityProvider", "Active Directory" } };
      securityProviderConfig.Parameters = new Dictionary<string, string>
                                          {
                                            { "ServerUrl", p_ServerUrl },
                                            { "TargetSite", p_TargetSiteName },
                                            { "ExpandUsers", p_ExpandUsers.ToString().ToLowerInvariant() }
                                          };

      s_Logger.TraceExiting("GetSitecoreSecurityProviderConfiguration");

      return securityProviderConfig;
    }

    /// <summary>
    /// Get source parameters
    /// </summary>
    /// <param name="p_SourceName">The source name</param>
    /// <param name="p_FieldSetName">The field set name</param>
    /// <param name="p_CrawlerName">The crawler name</param>
    /// <param name="p_ServerUrl">The Sitecore server URL.<br/>Example: https://sitecore.MyDomain.com</param>
    /// <param name="p_TargetSite">The target Sitecore site.<br/>Example: website</param>
    /// <returns>The source configuration parameters.</returns>
    private AdminService.AdminService.SourceConfig GetSourceConfig(string p_SourceName, string p_FieldSetName, string p_CrawlerName, string p_ServerUrl, string p_TargetSite, bool p_ExpandUsers)
    {
      s_Logger.TraceEntering("GetSourceConfig");

      AdminService.AdminService.UserIdentityConfig userIdentity = GetUserIdentity();
      string securityProviderName = m_FieldNameTranslator.IndexNamesBuilder.BuildSecurityProviderName();
      // A null URL-encoding result becomes an empty string, so the parameter is always present.
      string urlEncodedKey = HttpUtility.UrlEncode(m_EncryptionKeys.Key) ?? "";
      string urlEncodedIv = HttpUtility.UrlEncode(m_EncryptionKeys.InitialisationVector) ?? "";

      // Must run before the parameter dictionary below reads the web service URI.
      EnsureBinaryDataFetcherWebServiceUri();

      var sourceConfig = new AdminService.AdminService.SourceConfig()
      {
        DocumentTypesSetName = "Sitecore Search Provider Document Types Set",
        IndexSecurity = true,
        MergeSpecificPermissions = true,
        SourceName = p_SourceName,
        StartingAddress = "*",
        CrawlerName = p_CrawlerName,
        FieldSetName = p_FieldSetName
      };

      sourceConfig.Parameters = new Dictionary<string, string>
                                {
                                  { "BinaryDataFetcherAssemblyName", "Aldevel.Connectors.Queue.SitecoreBinaryDataFetcher" },
                                  {
                                    "BinaryDataFetcherTypeName",
                                    "Aldevel.Connectors.Queue.SitecoreBinaryDataFetcher.SitecoreBinaryDataFetcher"
                                  },
                                  { "BinaryDataWebServiceUri", m_BinaryDataFetcherWebServiceUri },
                                  { "QueueName", m_QueueName },
                                  { "QueueUri", m_QueueUri },
                                  { "QueueTimeout", "1" },
                                  { "UrlEncodedEncryptionKey", urlEncodedKey },
                                  { "UrlEncodedEncryptionInitialisationVector", urlEncodedIv }
                                };

      sourceConfig.Permissions = new List<AdminService.AdminService.PermissionConfig>()
      {
        new AdminService.AdminService.PermissionConfig()
        {
          Allowed = true,
          Name = "aldevel\\admin",
          SecurityProviderName = securityProviderName,
          Type = AdminService.AdminService.PermissionConfig.TypeEnum.PRINCIPAL
        }
      };

      sourceConfig.SecurityProviders = new Dictionary<string, AdminService.AdminService.SecurityProviderConfig>()
                                       {
                                         { "SecurityProvider", GetSitecoreSecurityProviderConfiguration(userIdentity, securityProviderName, p_ServerUrl, p_TargetSite, p_ExpandUsers) }
                                       };

      sourceConfig.UseClickableUriAsBasePath = true;

      s_Logger.TraceExiting("GetSourceConfig");

      return sourceConfig;
    }

    private AdminService.AdminService.UserIdentityConfig GetUserIdentity(string p_UserIdentityName)
    {
      s_Logger.TraceEntering("GetUserIdentity");

      IEnumerable<AdminService.AdminService.UserIdentityConfig> allUserIdentities = m_AdminServiceClient.GetUserIdentities();

      s_Logger.TraceExiting("GetUserIdentity");
      // The name match ignores case, unlike the exact match in IsUserIdentityUpToDate.
      return allUserIdentities.FirstOrDefault(identity => StringUtilities.EqualsIgnoreCase(identity.Name, p_UserIdentityName));
    }

    /// <summary>
    /// Get the user identity information
    /// </summary>
    /// <returns>The user Identity information</returns>
    private AdminService.AdminService.UserIdentityConfig GetUserIdentity()
    {
      s_Logger.TraceEntering("GetUserIdentity");

      string userIdentityName = m_FieldNameTranslator.IndexNamesBuilder.BuildUserIdentityName();

      var userIdentity = new AdminService.AdminService.UserIdentityConfig();
      userIdentity.UserName = m_SitecoreAdminUsername;
      userIdentity.Password = m_SitecoreAdminPassword;
      userIdentity.Name = userIdentityName;

      s_Logger.TraceExiting("GetUserIdentity");

      return userIdentity;
    }

    /// <summary>
    /// Check if the user identity is up to date
    /// </summary>
    /// <param name="p_NewUserIdentityConfig">The new configuration to apply</param>
    /// <param name="p_CurrentUserIdentityId">The current user identity ID in Aldevel Enterprise Search.</param>
    /// <returns><c>True</c> when the user identity is up to date; otherwise returns <c>False</c>.</returns>
    private bool IsUserIdentityUpToDate(AdminService.AdminService.UserIdentityConfig p_NewUserIdentityConfig, int p_CurrentUserIdentityId)
    {
      bool isUpToDate = false;
      AdminService.AdminService.UserIdentityConfig userIdentity = m_AdminServiceClient.GetUserIdentities().FirstOrDefault(identity =>
        identity.Name == p_NewUserIdentityConfig.Name);

      // The identity must exist by exact name, carry the ID recorded on the provider, and have the
      // same user name. The password is not compared.
      if ((userIdentity != null) && (userIdentity.Id == p_CurrentUserIdentityId) && (p_NewUserIdentityConfig.UserName == userIdentity.UserName))
      {
        isUpToDate = true;
      }

      return isUpToDate;
    }

    /// <summary>
    /// Check if the crawler configuration is for the queue.
    /// </summary>
    /// <param name="p_CrawlerConfig">The crawler Configuration.</param>
    /// <returns><c>True</c> if it's related to the Queue; otherwise <c>False</c>.</returns>
    private bool IsQueueCrawler(AdminService.AdminService.CrawlerConfig p_CrawlerConfig)
    {
      // A null assembly path never matches. The file name is compared ignoring case.
      return p_CrawlerConfig.AssemblyPath != null &&
             p_CrawlerConfig.AssemblyPath.Equals("Aldevel.CES.CustomCrawlers.Queue.dll", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>Starts the source to push the content to the CES service.</summary>
    /// <param name="p_SourceName">The source name</param>
    private void StartSource(string p_SourceName)
    {
      s_Logger.Info("Enabling live monitoring on the source '{0}'.", p_SourceName);
      m_AdminServiceClient.EnableLiveMonitoring(p_SourceName);

      // Must be called after the Security provider was created otherwise, it will make the crawler crash.
      s_Logger.Info("Starting the source '{0}'.", p_SourceName);
      m_AdminServiceClient.StartCrawling(p_SourceName);
    }

    private void SetSourceSecurityProvider(AdminService.AdminService.SourceConfig p_SourceConfig, string p_SecurityProviderName)
    {
      AdminService.AdminService.SecurityProviderInformation securityProvider = m_AdminServiceClient.GetSecurityProviderInformation(p_SecurityProviderName);

      if (securityProvider != null)
      {
        // A default ID of zero means the server did not return one. The source is then left
        // without a security provider parameter and only a warning is logged.
        if (securityProvider.Id != default(int))
        {
          // Add throws if the key is already present, so this runs once per freshly built
          // configuration.
          p_SourceConfig.Parameters.Add("SecurityProvider", securityProvider.Id.ToString());
        }
        else
        {
          s_Logger.Warn(
            "Cannot get the security provider ID from the Admin Service. Please make sure Aldevel Enterprise Search is up-to-date. You may need to update the source manually to use the correct security provider.");
        }
      }
      else
      {
        throw new MissingUserIdentityException(string.Format("The security provider {0} does not exist.", p_SecurityProviderName));
      }
    }

    /// <summary>Get the user identity and set in the source parameters</summary>
    /// <param name="p_SourceConfig">The source configuration</param>
    /// <param name="p_UserIdentity">The user identity</param>
    private void SetSourceUserIdentity(AdminService.AdminService.SourceConfig p_SourceConfig, AdminService.AdminService.UserIdentityConfig p_UserIdentity)
    {
      AdminService.AdminService.UserIdentityConfig userIdentityInfos = GetUserIdentity(p_UserIdentity.Name);

      if (userIdentityInfos != null)
      {
        // Same constraint: an identity parameter already present would make Add throw.
        p_SourceConfig.Parameters.Add("UserIdentity", userIdentityInfos.Id.ToString());
      }
      else
      {
        throw new MissingUserIdentityException(string.Format("The user identity {0} does not exists.", p_UserIdentity.Name));
      }
    }

    private bool ShouldSetupRequirements()
    {
      // Defaults to true, so setup runs unless a recent enough "lastSetupRequirements" date is
      // found.
      bool shouldSetUpRequirements = true;

      // We normally don't need to perform the requirements setup every time we hit a page.
      DateTime lastSetupRequirements = m_AdminModuleFieldsHandler.IndexDatabaseProperties.GetDateValue("lastSetupRequirements");
      // The stored date is converted to UTC before subtracting, so it compares correctly with
      // UtcNow. For example, with a delay of 300 seconds and a last run 120 seconds ago, the
      // difference is under the delay and setup is skipped; at 301 seconds it runs again.
      if (DateTime.UtcNow - lastSetupRequirements.ToUniversalTime() < m_RequirementsInvalidateDelay)
      {
        shouldSetUpRequirements = false;
      }
      return shouldSetUpRequirements;
    }

    private void LogInfoSetupRequirements(string p_SourceName, string p_Message)
    {
      s_Logger.Info(LoggerUtilities.FormatRebuildTaskMessage(p_SourceName, p_Message));
      // Reports an in-progress status under the index name, so progress is visible outside the
      // log.
      m_RebuildStatusReporter.ReportRebuildStatusUpdate(m_FieldNameTranslator.IndexNamesBuilder.GetIndexName(), RebuildPhase.Undefined, RebuildPhaseStatus.Inprogress, p_Message);
    }

    #endregion
  }
}
