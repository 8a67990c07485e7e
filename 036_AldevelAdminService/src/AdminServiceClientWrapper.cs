/*
 * Wraps an admin service proxy behind the client interface, forwarding each operation as a lambda
 * to a call performer. Most calls pass the stored master information as their first argument. Ping
 * and ConfigureSearchApiService send no arguments. Arguments are checked with Precondition and
 * entry and exit are traced. Every call goes through PerformAdminServiceCall, which takes one
 * process-wide lock and lets the performer run the lambda. One specific server fault type is
 * turned into CesUnavailableException; any other exception goes back to the caller unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Aldevel.AdminService.AdminService;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Log;

namespace Aldevel.AdminService
{
    /// <summary>
    /// Implementation of the methods provided by the support class of the class #IAdminServiceClient.
    /// </summary>
    public class AdminServiceClientWrapper : IAdminServiceClient, ICommunicationChannel
    {
        /// <summary>
        /// Service proxy that does the real work. It is only used inside lambdas handed to
        /// PerformAdminServiceCall, so every use is serialized and gets fault translation.
        /// </summary>
        private readonly IAdminService m_AdminService;
        /// <summary>
        /// Sent as the first argument of most service operations. It is set once in the constructor
        /// and never changes, so one wrapper always talks as the same master.
        /// </summary>
        private readonly CesMasterInformation m_CesMasterInformation;
        /// <summary>
        /// Runs each lambda built by the public methods. The wrapper never calls the performer or
        /// the service outside the static lock.
        /// </summary>
        private readonly IAdminServiceCallPerformer m_AdminServiceCallPerformer;

        /// <summary>
        /// Used only in the constructor's trace lines; the methods pass their own names as
        /// literals.
        /// </summary>
        private const string CLASS_NAME = "AdminServiceClientWrapper";
        /// <summary>
        /// One logger shared by all instances. Its category type is resolved by reflection when the
        /// class is first initialized.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static, so it is shared by every wrapper instance. At most one admin call runs at a time
        /// across all of them, and a slow call, including whatever the performer does inside it,
        /// blocks every other caller.
        /// </summary>
        private static readonly object s_AdminServiceLock = new object();

        public AdminServiceClientWrapper(IAdminService p_AdminService, IAdminServiceCallPerformer p_AdminServiceCallPerformer, CesMasterInformation p_CesMasterInformation)
        {
            // All three dependencies are checked before any field is assigned.
            s_Logger.TraceEntering(CLASS_NAME);
            Precondition.NotNull(p_AdminService, () => p_AdminService);
            Precondition.NotNull(p_CesMasterInformation, () => p_CesMasterInformation);
            Precondition.NotNull(p_AdminServiceCallPerformer, () => p_AdminServiceCallPerformer);

            m_AdminService = p_AdminService;
            m_AdminServiceCallPerformer = p_AdminServiceCallPerformer;
            m_CesMasterInformation = p_CesMasterInformation;
            s_Logger.TraceExiting(CLASS_NAME);
        }

        /// <summary>
        /// The document types set config is forwarded unchanged after the null check.
        /// </summary>
        public void AddDocumentTypesSet(DocumentTypesSetsConfig p_Config)
        {
            s_Logger.TraceEntering("AddDocumentTypesSet");
            Precondition.NotNull(p_Config, () => p_Config);

            PerformAdminServiceCall(() => m_AdminService.AddDocumentTypesSet(m_CesMasterInformation, p_Config));

            s_Logger.TraceExiting("AddDocumentTypesSet");
        }

        /// <summary>
        /// Both the name and the description must pass the NotEmpty check, not just the name.
        /// </summary>
        public void AddFieldSet(string p_Name, string p_Description)
        {
            s_Logger.TraceEntering("AddFieldSet");
            Precondition.NotEmpty(p_Name, () => p_Name);
            Precondition.NotEmpty(p_Description, () => p_Description);

            PerformAdminServiceCall(() => m_AdminService.AddFieldSet(m_CesMasterInformation, p_Name, p_Description));

            s_Logger.TraceExiting("AddFieldSet");
        }

        public void AddSecurityProvider(SecurityProviderConfig p_SecurityProviderConfig)
        {
            s_Logger.TraceEntering("AddSecurityProvider");
            Precondition.NotNull(p_SecurityProviderConfig, () => p_SecurityProviderConfig);

            PerformAdminServiceCall(() => m_AdminService.AddSecurityProvider(m_CesMasterInformation, p_SecurityProviderConfig));

            s_Logger.TraceExiting("AddSecurityProvider");
        }

        /// <summary>
        /// The int produced by the service is passed back unchanged. RemoveTopResult takes an int
        /// id in the same way.
        /// </summary>
        public int AddTopResult(TopResultEntry p_TopResult)
        {
            s_Logger.TraceEntering("AddTopResult");
            Precondition.NotNull(p_TopResult, () => p_TopResult);

            var returnValue = PerformAdminServiceCall(() => m_AdminService.AddTopResult(m_CesMasterInformation, p_TopResult));

            s_Logger.TraceExiting("AddTopResult");

            return returnValue;
        }

        public void RemoveFieldsFromFieldsSet(string p_FieldSetName, List<string> p_FieldNames)
        {
            s_Logger.TraceEntering("RemoveFieldsFromFieldsSet");
            Precondition.NotEmpty(p_FieldSetName, () => p_FieldSetName);
            // NotEmpty is applied to the list itself, so an empty list of field names is rejected
            // before any service call.
            Precondition.NotEmpty(p_FieldNames, () => p_FieldNames);

            PerformAdminServiceCall(() => m_AdminService.RemoveFieldsFromFieldsSet(m_CesMasterInformation, p_FieldSetName, p_FieldNames));

            s_Logger.TraceExiting("RemoveFieldsFromFieldsSet");
        }

        /// <summary>
        /// Unlike AddForeignKeys, a null list is rejected but an empty list is accepted and simply
        /// does nothing.
        /// </summary>
        public void AddFields(List<FieldConfig> p_FieldConfigs)
        {
            s_Logger.TraceEntering("AddFields");
            Precondition.NotNull(p_FieldConfigs, () => p_FieldConfigs);

            // An empty list skips the service call entirely, so no lock is taken and no round trip
            // happens.
            if (p_FieldConfigs.Count > 0)
            {
                // The service reports fields it refused instead of failing the whole batch.
                var rejectedFields = PerformAdminServiceCall(() => m_AdminService.AddFieldsAndRetrieveRejections(m_CesMasterInformation, p_FieldConfigs));

                // Rejections are only logged, one error line per refused field, and the method
                // still returns normally. For example, with 3 fields sent and 1 refused, one error
                // is logged and the caller sees success.
                rejectedFields.ForEach(field => s_Logger.Error("An error occurred while adding the field {0} : {1}", field.Name, field.Exception.Message));
            }

            s_Logger.TraceExiting("AddFields");
        }

        public void AddForeignKeys(List<ForeignKeyConfig> p_ForeignKeysConfigs)
        {
            s_Logger.TraceEntering("AddForeignKeys");
            // NotEmpty means an empty list of foreign keys is rejected here, while AddFields
            // accepts an empty list.
            Precondition.NotEmpty(p_ForeignKeysConfigs, () => p_ForeignKeysConfigs);

            PerformAdminServiceCall(() => m_AdminService.AddForeignKeys(m_CesMasterInformation, p_ForeignKeysConfigs));

            s_Logger.TraceExiting("AddForeignKeys");
        }

        public void ConfigureSearchApiService()
        {
            s_Logger.TraceEntering("ConfigureSearchApiService");

            // This operation takes no master information and no arguments.
            PerformAdminServiceCall(() => m_AdminService.ConfigureSearchApiService());

            s_Logger.TraceExiting("ConfigureSearchApiService");
        }

        public void CreateCollection(CollectionConfig p_CollectionConfig)
        {
            s_Logger.TraceEntering("CreateCollection");
            Precondition.NotNull(p_CollectionConfig, () => p_CollectionConfig);

            // Forwarded to the service's AddCollection operation.
            PerformAdminServiceCall(() => m_AdminService.AddCollection(m_CesMasterInformation, p_CollectionConfig));

            s_Logger.TraceExiting("CreateCollection");
        }

        public void CreateSource(SourceConfig p_SourceConfig, string p_CollectionName)
        {
            s_Logger.TraceEntering("CreateSource");
            Precondition.NotNull(p_SourceConfig, () => p_SourceConfig);
            Precondition.NotEmpty(p_CollectionName, () => p_CollectionName);

            // Forwarded to SourceInCollectionNoCleanup with the source config and the target
            // collection name.
            PerformAdminServiceCall(() => m_AdminService.SourceInCollectionNoCleanup(m_CesMasterInformation, p_SourceConfig, p_CollectionName));

            s_Logger.TraceExiting("CreateSource");
        }

        public void DisableLiveMonitoring(string p_SourceName)
        {
            s_Logger.TraceEntering("DisableLiveMonitoring");
            Precondition.NotEmpty(p_SourceName, () => p_SourceName);

            // Forwarded with the source name only; no collection is given.
            PerformAdminServiceCall(() => m_AdminService.DisableLiveMonitoring(m_CesMasterInformation, p_SourceName));

            s_Logger.TraceExiting("DisableLiveMonitoring");
        }

        public void EnableLiveMonitoring(string p_SourceName)
        {
            s_Logger.TraceEntering("EnableLiveMonitoring");
            Precondition.NotEmpty(p_SourceName, () => p_SourceName);

            PerformAdminServiceCall(() => m_AdminService.EnableLiveMonitoring(m_CesMasterInformation, p_SourceName));

            s_Logger.TraceExiting("EnableLiveMonitoring");
        }

        /// <summary>
        /// Calls GetAllowedCrawlers. GetCrawlerConfigurations below calls a different operation,
        /// GetCrawlers.
        /// </summary>
        public List<CrawlerConfig> GetAllowedCrawlers()
        {
            s_Logger.TraceEntering("GetAllowedCrawlers");

            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetAllowedCrawlers(m_CesMasterInformation));

            s_Logger.TraceExiting("GetAllowedCrawlers");

            return returnValue;
        }

        public LicenseConfig GetCesLicense()
        {
            s_Logger.TraceEntering("GetCesLicense");

            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetCesLicense(m_CesMasterInformation));

            s_Logger.TraceExiting("GetCesLicense");

            return returnValue;
        }

        public string GetCesLicenseText()
        {
            s_Logger.TraceEntering("GetCesLicenseText");

            // Returns the license as text, while GetCesLicense returns the structured
            // LicenseConfig.
            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetCesLicenseText(m_CesMasterInformation));

            s_Logger.TraceExiting("GetCesLicenseText");

            return returnValue;
        }

        public IEnumerable<string> GetCollectionNames()
        {
            s_Logger.TraceEntering("GetCollectionNames");

            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetCollectionNames(m_CesMasterInformation));

            s_Logger.TraceExiting("GetCollectionNames");

            return returnValue;
        }       

        public List<CrawlerConfig> GetCrawlerConfigurations()
        {
            s_Logger.TraceEntering("GetCrawlerConfigurations");

            // Maps to the service's GetCrawlers operation.
            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetCrawlers(m_CesMasterInformation));

            s_Logger.TraceExiting("GetCrawlerConfigurations");
            return returnValue;
        }

        public IEnumerable<DocumentTypesSetsConfig> GetDocumentTypesSets()
        {
            s_Logger.TraceEntering("GetDocumentTypesSets");

            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetDocumentTypesSets(m_CesMasterInformation));

            s_Logger.TraceExiting("GetDocumentTypesSets");

            return returnValue;
        }

        public IEnumerable<FieldConfig> GetFieldConfigurationsFromFieldSet(string p_FieldSetName)
        {
            s_Logger.TraceEntering("GetFieldConfigurationsFromFieldSet");
            Precondition.NotEmpty(p_FieldSetName, () => p_FieldSetName);

            // Returns the field configurations of one field set. GetNumberOfFields calls the same
            // operation and keeps only the count.
            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetFieldsFromFieldSet(m_CesMasterInformation, p_FieldSetName));

            s_Logger.TraceExiting("GetFieldConfigurationsFromFieldSet");

            return returnValue;
        }

        public IEnumerable<ForeignKeyConfig> GetForeignKeys()
        {
            s_Logger.TraceEntering("GetForeignKeys");

            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetForeignKeys(m_CesMasterInformation));

            s_Logger.TraceExiting("GetForeignKeys");

            return returnValue;
        }

        public int GetNumberOfDocuments(string p_SourceName)
        {
            s_Logger.TraceEntering("GetNumberOfDocuments");
            Precondition.NotEmpty(p_SourceName, () => p_SourceName);

            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetNumberOfDocumentsInSource(m_CesMasterInformation, p_SourceName));

            s_Logger.TraceExiting("GetNumberOfDocuments");

            return returnValue;
        }

        public int GetNumberOfDocumentsToDelete(string p_SourceName)
        {
            s_Logger.TraceEntering("GetNumberOfDocumentsToDelete");
            Precondition.NotEmpty(p_SourceName, () => p_SourceName);

            // Maps to GetNumberOfDeletedDocumentsToProcessInSource for the named source.
            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetNumberOfDeletedDocumentsToProcessInSource(m_CesMasterInformation, p_SourceName));

            s_Logger.TraceExiting("GetNumberOfDocumentsToDelete");

            return returnValue;
        }

        /// <summary>
        /// Gets a count by downloading the full field list.
        /// </summary>
        public int GetNumberOfFields(string p_FieldSetName)
        {
            s_Logger.TraceEntering("GetNumberOfFields");
            Precondition.NotEmpty(p_FieldSetName, () => p_FieldSetName);

            // The full list of field configurations crosses the wire even though only its size is
            // used.
            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetFieldsFromFieldSet(m_CesMasterInformation, p_FieldSetName));

            s_Logger.TraceExiting("GetNumberOfFields");

            // For example, a field set holding 12 field configurations returns 12.
            return returnValue.Count;
        }

        public RankingConfig GetRanking()
        {
            s_Logger.TraceEntering("GetRanking");

            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetRanking(m_CesMasterInformation));

            s_Logger.TraceExiting("GetRanking");

            return returnValue;
        }

        public SecurityProviderInformation GetSecurityProviderInformation(string p_SecurityProviderName)
        {
            s_Logger.TraceEntering("GetSecurityProviderInformation");
            Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

            // All providers are fetched, then filtered inside the same lambda, so the filtering
            // also runs under the lock. string.Equals is an ordinal, case-sensitive match, and the
            // first match wins. If nothing matches, FirstOrDefault yields null, which is returned
            // to the caller.
            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetSecurityProviders(m_CesMasterInformation).FirstOrDefault(securityProvider => securityProvider.Name.Equals(p_SecurityProviderName)));

            s_Logger.TraceExiting("GetSecurityProviderInformation");

            return returnValue;
        }

        /// <summary>
        /// No precondition here: the collection name is forwarded as given, including null or
        /// empty.
        /// </summary>
        public IEnumerable<string> GetSourceNames(string p_CollectionName)
        {
            s_Logger.TraceEntering("GetSourceNames");

            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetSourceNamesInCollection(m_CesMasterInformation, p_CollectionName));

            s_Logger.TraceExiting("GetSourceNames");

            return returnValue;
        }

        public SourceConfig GetSourceConfiguration(string p_SourceName)
        {
            s_Logger.TraceEntering("GetSourceConfiguration");

            // The source name is forwarded without a precondition check.
            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetSourceConfiguration(m_CesMasterInformation, p_SourceName));

            s_Logger.TraceExiting("GetSourceConfiguration");

            return returnValue;
        }

        public SourceStatus GetSourceStatus(string p_SourceName)
        {
            s_Logger.TraceEntering("GetSourceStatus");

            // The source name is not checked here, unlike in IsSourceOutdated, which calls the
            // same operation.
            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetSourceStatus(m_CesMasterInformation, p_SourceName));

            s_Logger.TraceExiting("GetSourceStatus");

            return returnValue;
        }

        /// <summary>
        /// Statistics are always requested with a freshly built, default SystemStatisticsConfig.
        /// </summary>
        public SystemStatistics GetStatistics()
        {
            s_Logger.TraceEntering("GetStatistics");

            // Created outside the lambda; the lambda captures it when it runs inside the lock.
            var statisticsConfig = new SystemStatisticsConfig();
            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetSystemStatistics(m_CesMasterInformation, statisticsConfig));

            s_Logger.TraceExiting("GetStatistics");

            return returnValue;
        }

        public IEnumerable<TopResultEntry> GetTopResults()
        {
            s_Logger.TraceEntering("GetTopResults");

            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetTopResults(m_CesMasterInformation));

            s_Logger.TraceExiting("GetTopResults");

            return returnValue;
        }

        public IEnumerable<FieldSetInformation> GetFieldSets()
        {
            s_Logger.TraceEntering("GetFieldSets");

            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetFieldSets(m_CesMasterInformation));

            s_Logger.TraceExiting("GetFieldSets");

            return returnValue;
        }

        public IEnumerable<UserIdentityConfig> GetUserIdentities()
        {
            s_Logger.TraceEntering("GetUserIdentities");

            var returnValue = PerformAdminServiceCall(() => m_AdminService.GetUserIdentities(m_CesMasterInformation));

            s_Logger.TraceExiting("GetUserIdentities");

            return returnValue;
        }

        public bool IsSecurityProviderHealthy(string p_SecurityProviderName)
        {
            s_Logger.TraceEntering("IsSecurityProviderHealthy");
            Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

            // Maps to the service's IsSecurityProviderValid operation.
            var returnValue = PerformAdminServiceCall(() => m_AdminService.IsSecurityProviderValid(m_CesMasterInformation, p_SecurityProviderName));

            s_Logger.TraceExiting("IsSecurityProviderHealthy");

            return returnValue;
        }

        /// <summary>
        /// Reads the full source status and reduces it to one comparison.
        /// </summary>
        public bool IsSourceOutdated(string p_SourceName)
        {
            s_Logger.TraceEntering("IsSourceOutdated");
            Precondition.NotEmpty(p_SourceName, () => p_SourceName);

            var sourceStatus = PerformAdminServiceCall(() => m_AdminService.GetSourceStatus(m_CesMasterInformation, p_SourceName));

            s_Logger.TraceExiting("IsSourceOutdated");

            // Only SourceStatus.Outdated gives true; every other status gives false.
            return sourceStatus == SourceStatus.Outdated;
        }

        public bool IsFirstTimeSetupDone()
        {
            s_Logger.TraceEntering("IsFirstTimeSetupDone");

            // Returns the service's answer unchanged. PerformFirstTimeSetup below runs the setup
            // itself.
            var returnValue = PerformAdminServiceCall(() => m_AdminService.IsFirstTimeSetupDone(m_CesMasterInformation));

            s_Logger.TraceExiting("IsFirstTimeSetupDone");

            return returnValue;
        }

        public void PerformFirstTimeSetup()
        {
            s_Logger.TraceEntering("PerformFirstTimeSetup");

            PerformAdminServiceCall(() => m_AdminService.PerformFirstTimeSetup(m_CesMasterInformation));

            s_Logger.TraceExiting("PerformFirstTimeSetup");
        }

        public void Ping()
        {
            s_Logger.TraceEntering("Ping");

            // Sends no master information. Any failure reaches the caller through the same fault
            // handling as every other call.
            PerformAdminServiceCall(() => m_AdminService.Ping());

            s_Logger.TraceExiting("Ping");
        }

        public void RemoveForeignKeys(List<ForeignKeyConfig> p_ForeignKeysConfigs)
        {
            s_Logger.TraceEntering("RemoveForeignKeys");
            // NotEmpty on the list, so an empty removal request is rejected.
            Precondition.NotEmpty(p_ForeignKeysConfigs, () => p_ForeignKeysConfigs);

            PerformAdminServiceCall(() => m_AdminService.RemoveForeignKeys(m_CesMasterInformation, p_ForeignKeysConfigs));

            s_Logger.TraceExiting("RemoveForeignKeys");
        }

        public void RemoveSource(string p_SourceName, string p_CollectionName)
        {
            s_Logger.TraceEntering("RemoveSource");
            Precondition.NotEmpty(p_SourceName, () => p_SourceName);
            Precondition.NotEmpty(p_CollectionName, () => p_CollectionName);

            // Forwarded to RemoveSourceFromCollection; both the source name and the collection
            // name must be non-empty.
            PerformAdminServiceCall(() => m_AdminService.RemoveSourceFromCollection(m_CesMasterInformation, p_SourceName, p_CollectionName));

            s_Logger.TraceExiting("RemoveSource");
        }

        public void RemoveCollection(string p_CollectionName)
        {
            s_Logger.TraceEntering("RemoveCollection");
            Precondition.NotEmpty(p_CollectionName, () => p_CollectionName);

            PerformAdminServiceCall(() => m_AdminService.RemoveCollection(m_CesMasterInformation, p_CollectionName));

            s_Logger.TraceExiting("RemoveCollection");
        }

        /// <summary>
        /// The id is not validated; any int is sent to the service.
        /// </summary>
        public void RemoveTopResult(int p_TopResultId)
        {
            s_Logger.TraceEntering("RemoveTopResult");

            PerformAdminServiceCall(() => m_AdminService.RemoveTopResult(m_CesMasterInformation, p_TopResultId));

            s_Logger.TraceExiting("RemoveTopResult");
        }

        public void RenameCollection(string p_CollectionName, string p_NewName)
        {
            s_Logger.TraceEntering("RenameCollection");
            // Both the current name and the new name must pass NotEmpty before the rename is sent.
            Precondition.NotEmpty(p_CollectionName, () => p_CollectionName);
            Precondition.NotEmpty(p_NewName, () => p_NewName);

            PerformAdminServiceCall(() => m_AdminService.RenameCollection(m_CesMasterInformation, p_CollectionName, p_NewName));

            s_Logger.TraceExiting("RenameCollection");
        }

        public void StartCrawling(string p_SourceName)
        {
            s_Logger.TraceEntering("StartCrawling");
            Precondition.NotEmpty(p_SourceName, () => p_SourceName);

            // Starting a crawl is done by calling the service's RebuildSource operation for the
            // named source.
            PerformAdminServiceCall(() => m_AdminService.RebuildSource(m_CesMasterInformation, p_SourceName));

            s_Logger.TraceExiting("StartCrawling");
        }

        public void UpdateCesLicense(string p_LicenseText)
        {
            s_Logger.TraceEntering("UpdateCesLicense");
            Precondition.NotEmpty(p_LicenseText, () => p_LicenseText);

            // The license text is sent through UpdateCesLicenseWithText.
            PerformAdminServiceCall(() => m_AdminService.UpdateCesLicenseWithText(m_CesMasterInformation, p_LicenseText));

            s_Logger.TraceExiting("UpdateCesLicense");
        }

        public void UpdateRanking(RankingConfig p_RankingConfig)
        {
            s_Logger.TraceEntering("UpdateRanking");
            Precondition.NotNull(p_RankingConfig, () => p_RankingConfig);

            PerformAdminServiceCall(() => m_AdminService.UpdateRanking(m_CesMasterInformation, p_RankingConfig));

            s_Logger.TraceExiting("UpdateRanking");
        }

        /// <summary>
        /// Builds the member descriptor string the service expects from the three checked
        /// arguments.
        /// </summary>
        public void UpdateSecurityEntity(string p_Name, string p_Type, string p_SecurityProvider)
        {
            s_Logger.TraceEntering("UpdateSecurityEntity");
            Precondition.NotEmpty(p_Name, () => p_Name);
            Precondition.NotEmpty(p_Type, () => p_Type);
            Precondition.NotEmpty(p_SecurityProvider, () => p_SecurityProvider);
            
            // The values are inserted as given. For example, name "Readers" and type "Group" give
            // <Member name="Readers" type="Group">.
            var securityEntityDescriptor = string.Format("<Member name=\"{0}\" type=\"{1}\">", p_Name, p_Type);
            
            PerformAdminServiceCall(() => m_AdminService.UpdateSecurityEntity(m_CesMasterInformation, securityEntityDescriptor, p_SecurityProvider));

            s_Logger.TraceExiting("UpdateSecurityEntity");
        }

        public void UpdateSecurityCache(bool p_Rebuild)
        {
            s_Logger.TraceEntering("UpdateSecurityCache");

            // The rebuild flag is forwarded as is; no other argument is sent besides the master
            // information.
            PerformAdminServiceCall(() => m_AdminService.UpdateSecurityCache(m_CesMasterInformation, p_Rebuild));

            s_Logger.TraceExiting("UpdateSecurityCache");
        }

        public void UpdateSecurityProvider(SecurityProviderConfig p_SecurityProviderConfig)
        {
            s_Logger.TraceEntering("UpdateSecurityProvider");
            Precondition.NotNull(p_SecurityProviderConfig, () => p_SecurityProviderConfig);

            // Same config type as AddSecurityProvider, but sent to the update operation.
            PerformAdminServiceCall(() => m_AdminService.UpdateSecurityProvider(m_CesMasterInformation, p_SecurityProviderConfig));

            s_Logger.TraceExiting("UpdateSecurityProvider");
        }

        public void UpdateSourceConfiguration(string p_SourceName, SourceConfig p_SourceConfig)
        {
            s_Logger.TraceEntering("UpdateSourceConfiguration");
            Precondition.NotEmpty(p_SourceName, () => p_SourceName);
            Precondition.NotNull(p_SourceConfig, () => p_SourceConfig);

            // The source name and the new config are passed separately to the service.
            PerformAdminServiceCall(() => m_AdminService.UpdateSourceConfiguration(m_CesMasterInformation, p_SourceName, p_SourceConfig));

            s_Logger.TraceExiting("UpdateSourceConfiguration");
        }

        public void UpdateTopResult(TopResultEntry p_TopResult)
        {
            s_Logger.TraceEntering("UpdateTopResult");
            Precondition.NotNull(p_TopResult, () => p_TopResult);

            // Same TopResultEntry type as AddTopResult, forwarded to UpdateTopResult.
            PerformAdminServiceCall(() => m_AdminService.UpdateTopResult(m_CesMasterInformation, p_TopResult));

            s_Logger.TraceExiting("UpdateTopResult");
        }

        public void UpdateUserIdentity(UserIdentityConfig p_UserIdentityConfig)
        {
            s_Logger.TraceEntering("UpdateUserIdentity");
            Precondition.NotNull(p_UserIdentityConfig, () => p_UserIdentityConfig);

            // The identity config is forwarded unchanged after the null check.
            PerformAdminServiceCall(() => m_AdminService.UpdateUserIdentity(m_CesMasterInformation, p_UserIdentityConfig));

            s_Logger.TraceExiting("UpdateUserIdentity");
        }

        /// <summary>
        /// Shared path for operations with no result: take the static lock, then let the performer
        /// run the action.
        /// </summary>
        private void PerformAdminServiceCall(System.Action p_Action)
        {
            lock (s_AdminServiceLock)
            {
                try
                {
                    // The performer runs inside the lock, so all its work for this call is
                    // serialized with every other admin call.
                    m_AdminServiceCallPerformer.PerformCall(p_Action);
                }
                catch (FaultException<System.ServiceModel.ExceptionDetail> exception)
                {
                    // May throw CesUnavailableException instead of returning. The original fault
                    // is then replaced and is not attached as an inner exception.
                    TryHandleFaultException(exception);
                    // Reached only when the fault did not match. A bare throw rethrows the
                    // original fault with its stack trace intact. Exceptions of any other type
                    // never enter this catch and pass straight through.
                    throw;
                }
            }
        }

        /// <summary>
        /// Same locking and fault translation as the void overload, but returns the performer's
        /// result for the lambda.
        /// </summary>
        private T PerformAdminServiceCall<T>(System.Func<T> p_Func)
        {
            lock (s_AdminServiceLock)
            {
                try
                {
                    return m_AdminServiceCallPerformer.PerformCall(p_Func);
                }
                catch (FaultException<System.ServiceModel.ExceptionDetail> exception)
                {
                    // Either throws CesUnavailableException or returns, in which case the next
                    // line rethrows the original fault.
                    TryHandleFaultException(exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Looks at the server-side exception type name carried in the fault detail and ignores the
        /// message.
        /// </summary>
        private static void TryHandleFaultException(FaultException<System.ServiceModel.ExceptionDetail> p_Exception)
        {
            // A case-insensitive comparison against one fully qualified type name; any other type
            // name falls through so the caller rethrows.
            if (p_Exception.Detail.Type.Equals("Aldevel.CES.AdminService.Exceptions.ConnectionCOMException", StringComparison.OrdinalIgnoreCase))
            {
                throw new CesUnavailableException();
            }
        }
    }
}
