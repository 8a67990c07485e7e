/*
 * Lists the calls made to the admin service, built on the data contracts of the AdminService
 * namespace: collections, sources, fields and field sets, security providers and identities,
 * ranking, top results, license and statistics. Instances come from IAdminServiceClientFactory,
 * one per AdminServiceConfiguration.
 */
using System.Collections.Generic;
using Aldevel.AdminService.AdminService;

namespace Aldevel.AdminService
{
    /// <summary>
    /// Calls of the on-premises admin service, bound to one CES master.
    /// </summary>
    public interface IAdminServiceClient
    {
        void AddDocumentTypesSet(DocumentTypesSetsConfig p_Config);
        void AddFieldSet(string p_Name, string p_Description);
        void AddSecurityProvider(SecurityProviderConfig p_SecurityProviderConfig);
        int AddTopResult(TopResultEntry p_TopResult);
        /// <summary>
        /// Removes fields by name from one field set, whereas AddFields takes FieldConfig objects
        /// that name their set in FieldsSet.
        /// </summary>
        void RemoveFieldsFromFieldsSet(string p_FieldSetName, List<string> p_FieldNames);
        void AddFields(List<FieldConfig> p_FieldConfigs);
        void AddForeignKeys(List<ForeignKeyConfig> p_ForeignKeysConfigs);
        void ConfigureSearchApiService();
        void CreateCollection(CollectionConfig p_CollectionConfig);
        /// <summary>
        /// A source is created inside the named collection, and RemoveSource needs that same
        /// collection name to take it out.
        /// </summary>
        void CreateSource(SourceConfig p_SourceConfig, string p_CollectionName);
        void DisableLiveMonitoring(string p_SourceName);
        void EnableLiveMonitoring(string p_SourceName);
        List<CrawlerConfig> GetAllowedCrawlers();
        LicenseConfig GetCesLicense();
        string GetCesLicenseText();
        IEnumerable<string> GetCollectionNames();
        List<CrawlerConfig> GetCrawlerConfigurations();
        IEnumerable<DocumentTypesSetsConfig> GetDocumentTypesSets();
        IEnumerable<FieldConfig> GetFieldConfigurationsFromFieldSet(string p_FieldSetName);
        IEnumerable<ForeignKeyConfig> GetForeignKeys();
        int GetNumberOfDocuments(string p_SourceName);
        int GetNumberOfDocumentsToDelete(string p_SourceName);
        int GetNumberOfFields(string p_FieldSetName);
        RankingConfig GetRanking();
        /// <summary>
        /// Returns parameters as a list of name and value pairs, not the dictionary of the
        /// SecurityProviderConfig that AddSecurityProvider and UpdateSecurityProvider take.
        /// </summary>
        SecurityProviderInformation GetSecurityProviderInformation(string p_SecurityProviderName);
        IEnumerable<string> GetSourceNames(string p_CollectionName);
        /// <summary>
        /// Pairs with UpdateSourceConfiguration: the SourceConfig read here can be changed and sent
        /// back under the same source name.
        /// </summary>
        SourceConfig GetSourceConfiguration(string p_SourceName);
        SourceStatus GetSourceStatus(string p_SourceName);
        SystemStatistics GetStatistics();
        IEnumerable<TopResultEntry> GetTopResults();
        IEnumerable<FieldSetInformation> GetFieldSets();
        IEnumerable<UserIdentityConfig> GetUserIdentities();
        bool IsSecurityProviderHealthy(string p_SecurityProviderName);
        bool IsSourceOutdated(string p_SourceName);
        bool IsFirstTimeSetupDone();
        void PerformFirstTimeSetup();
        void Ping();
        void RemoveForeignKeys(List<ForeignKeyConfig> p_ForeignKeysConfigs);
        void RemoveSource(string p_SourceName, string p_CollectionName);
        void RemoveCollection(string p_CollectionName);
        void RemoveTopResult(int p_TopResultId);
        void RenameCollection(string p_CollectionName, string p_NewName);
        void StartCrawling(string p_SourceName);
        void UpdateCesLicense(string p_LicenseText);
        void UpdateRanking(RankingConfig p_RankingConfig);
        /// <summary>
        /// Takes the entity's name, type and security provider as plain strings, unlike most other
        /// updates, which take contract objects.
        /// </summary>
        void UpdateSecurityEntity(string p_Name, string p_Type, string p_SecurityProvider);
        void UpdateSecurityCache(bool p_Rebuild);
        void UpdateSecurityProvider(SecurityProviderConfig p_SecurityProviderConfig);
        void UpdateSourceConfiguration(string p_SourceName, SourceConfig p_SourceConfig);
        void UpdateTopResult(TopResultEntry p_TopResult);
        void UpdateUserIdentity(UserIdentityConfig p_UserIdentityConfig);
    }
}
