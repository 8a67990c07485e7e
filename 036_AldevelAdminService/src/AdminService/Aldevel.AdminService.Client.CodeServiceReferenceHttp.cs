using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Aldevel.AdminService.AdminService {
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class AdminServiceClient : System.ServiceModel.ClientBase<IAdminService>, IAdminService {
        
        public AdminServiceClient() {
        }
        
        public AdminServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AdminServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AdminServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AdminServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public List<string> GetAllowedUsersNames() {
            return base.Channel.GetAllowedUsersNames();
        }
        
        public Task<List<string>> GetAllowedUsersNamesAsync() {
            return base.Channel.GetAllowedUsersNamesAsync();
        }
        
        public void RemoveAllowedUser(string p_Username) {
            base.Channel.RemoveAllowedUser(p_Username);
        }
        
        public Task RemoveAllowedUserAsync(string p_Username) {
            return base.Channel.RemoveAllowedUserAsync(p_Username);
        }
        
        public void RemoveAllMirrorsFromConfig(string basePath) {
            base.Channel.RemoveAllMirrorsFromConfig(basePath);
        }
        
        public Task RemoveAllMirrorsFromConfigAsync(string basePath) {
            return base.Channel.RemoveAllMirrorsFromConfigAsync(basePath);
        }
        
        public List<TopResultEntry> GetTopResults(CesMasterInformation p_Info) {
            return base.Channel.GetTopResults(p_Info);
        }
        
        public Task<List<TopResultEntry>> GetTopResultsAsync(CesMasterInformation p_Info) {
            return base.Channel.GetTopResultsAsync(p_Info);
        }
        
        public int AddTopResult(CesMasterInformation p_Info, TopResultEntry p_TopResult) {
            return base.Channel.AddTopResult(p_Info, p_TopResult);
        }
        
        public Task<int> AddTopResultAsync(CesMasterInformation p_Info, TopResultEntry p_TopResult) {
            return base.Channel.AddTopResultAsync(p_Info, p_TopResult);
        }
        
        public void UpdateTopResult(CesMasterInformation p_Info, TopResultEntry p_TopResult) {
            base.Channel.UpdateTopResult(p_Info, p_TopResult);
        }
        
        public Task UpdateTopResultAsync(CesMasterInformation p_Info, TopResultEntry p_TopResult) {
            return base.Channel.UpdateTopResultAsync(p_Info, p_TopResult);
        }
        
        public void RemoveTopResult(CesMasterInformation p_Info, int p_TopResultId) {
            base.Channel.RemoveTopResult(p_Info, p_TopResultId);
        }
        
        public Task RemoveTopResultAsync(CesMasterInformation p_Info, int p_TopResultId) {
            return base.Channel.RemoveTopResultAsync(p_Info, p_TopResultId);
        }
        
        public bool IsCesMasterInitialized(CesMasterInformation p_Info) {
            return base.Channel.IsCesMasterInitialized(p_Info);
        }
        
        public Task<bool> IsCesMasterInitializedAsync(CesMasterInformation p_Info) {
            return base.Channel.IsCesMasterInitializedAsync(p_Info);
        }
        
        public void Ping() {
            base.Channel.Ping();
        }
        
        public Task PingAsync() {
            return base.Channel.PingAsync();
        }
        
        public bool LaunchNewCesMaster(CesMasterInformation p_Info) {
            return base.Channel.LaunchNewCesMaster(p_Info);
        }
        
        public Task<bool> LaunchNewCesMasterAsync(CesMasterInformation p_Info) {
            return base.Channel.LaunchNewCesMasterAsync(p_Info);
        }
        
        public bool BindCesToHost(CesMasterInformation p_Info) {
            return base.Channel.BindCesToHost(p_Info);
        }
        
        public Task<bool> BindCesToHostAsync(CesMasterInformation p_Info) {
            return base.Channel.BindCesToHostAsync(p_Info);
        }
        
        public bool CopyAndLaunchNewCesMasterFromAnExistingCesMasterOnTheSameHost(CesMasterInformation p_ExistingMaster, CesMasterInformation p_NewMasterToCreate) {
            return base.Channel.CopyAndLaunchNewCesMasterFromAnExistingCesMasterOnTheSameHost(p_ExistingMaster, p_NewMasterToCreate);
        }
        
        public Task<bool> CopyAndLaunchNewCesMasterFromAnExistingCesMasterOnTheSameHostAsync(CesMasterInformation p_ExistingMaster, CesMasterInformation p_NewMasterToCreate) {
            return base.Channel.CopyAndLaunchNewCesMasterFromAnExistingCesMasterOnTheSameHostAsync(p_ExistingMaster, p_NewMasterToCreate);
        }
        
        public bool BackupCesMasterToLocation(CesMasterInformation p_ExistingMaster, string p_PathToCopyCesMasterInfo) {
            return base.Channel.BackupCesMasterToLocation(p_ExistingMaster, p_PathToCopyCesMasterInfo);
        }
        
        public Task<bool> BackupCesMasterToLocationAsync(CesMasterInformation p_ExistingMaster, string p_PathToCopyCesMasterInfo) {
            return base.Channel.BackupCesMasterToLocationAsync(p_ExistingMaster, p_PathToCopyCesMasterInfo);
        }
        
        public bool RestoreBackupCesMasterFromLocation(CesMasterInformation p_ExistingMaster, string p_PathToGetCesMasterBackup) {
            return base.Channel.RestoreBackupCesMasterFromLocation(p_ExistingMaster, p_PathToGetCesMasterBackup);
        }
        
        public Task<bool> RestoreBackupCesMasterFromLocationAsync(CesMasterInformation p_ExistingMaster, string p_PathToGetCesMasterBackup) {
            return base.Channel.RestoreBackupCesMasterFromLocationAsync(p_ExistingMaster, p_PathToGetCesMasterBackup);
        }
        
        public bool DeleteCesMaster(CesMasterInformation p_Info) {
            return base.Channel.DeleteCesMaster(p_Info);
        }
        
        public Task<bool> DeleteCesMasterAsync(CesMasterInformation p_Info) {
            return base.Channel.DeleteCesMasterAsync(p_Info);
        }
        
        public bool UnbindCesFromHost(CesMasterInformation p_Info) {
            return base.Channel.UnbindCesFromHost(p_Info);
        }
        
        public Task<bool> UnbindCesFromHostAsync(CesMasterInformation p_Info) {
            return base.Channel.UnbindCesFromHostAsync(p_Info);
        }
        
        public void StopCesMaster(CesMasterInformation p_Info) {
            base.Channel.StopCesMaster(p_Info);
        }
        
        public Task StopCesMasterAsync(CesMasterInformation p_Info) {
            return base.Channel.StopCesMasterAsync(p_Info);
        }
        
        public void StartCesMaster(CesMasterInformation p_Info) {
            base.Channel.StartCesMaster(p_Info);
        }
        
        public Task StartCesMasterAsync(CesMasterInformation p_Info) {
            return base.Channel.StartCesMasterAsync(p_Info);
        }
        
        public bool DeleteCesMirror(CesMirrorInformation p_Info) {
            return base.Channel.DeleteCesMirror(p_Info);
        }
        
        public Task<bool> DeleteCesMirrorAsync(CesMirrorInformation p_Info) {
            return base.Channel.DeleteCesMirrorAsync(p_Info);
        }
        
        public void StopCesMirror(CesMirrorInformation p_Info) {
            base.Channel.StopCesMirror(p_Info);
        }
        
        public Task StopCesMirrorAsync(CesMirrorInformation p_Info) {
            return base.Channel.StopCesMirrorAsync(p_Info);
        }
        
        public void StartCesMirror(CesMirrorInformation p_Info) {
            base.Channel.StartCesMirror(p_Info);
        }
        
        public Task StartCesMirrorAsync(CesMirrorInformation p_Info) {
            return base.Channel.StartCesMirrorAsync(p_Info);
        }
        
        public void SwitchToReadOnlyMode(CesMasterInformation p_Info) {
            base.Channel.SwitchToReadOnlyMode(p_Info);
        }
        
        public Task SwitchToReadOnlyModeAsync(CesMasterInformation p_Info) {
            return base.Channel.SwitchToReadOnlyModeAsync(p_Info);
        }
        
        public bool IsQueriesEnabled(CesMasterInformation p_Info) {
            return base.Channel.IsQueriesEnabled(p_Info);
        }
        
        public Task<bool> IsQueriesEnabledAsync(CesMasterInformation p_Info) {
            return base.Channel.IsQueriesEnabledAsync(p_Info);
        }
        
        public bool IsInReadOnlyMode(CesMasterInformation p_Info) {
            return base.Channel.IsInReadOnlyMode(p_Info);
        }
        
        public Task<bool> IsInReadOnlyModeAsync(CesMasterInformation p_Info) {
            return base.Channel.IsInReadOnlyModeAsync(p_Info);
        }
        
        public bool IsIndexingEnabled(CesMasterInformation p_Info) {
            return base.Channel.IsIndexingEnabled(p_Info);
        }
        
        public Task<bool> IsIndexingEnabledAsync(CesMasterInformation p_Info) {
            return base.Channel.IsIndexingEnabledAsync(p_Info);
        }
        
        public void SwitchToReadWriteMode(CesMasterInformation p_Info) {
            base.Channel.SwitchToReadWriteMode(p_Info);
        }
        
        public Task SwitchToReadWriteModeAsync(CesMasterInformation p_Info) {
            return base.Channel.SwitchToReadWriteModeAsync(p_Info);
        }
        
        public void EnableIndexing(CesMasterInformation p_Info) {
            base.Channel.EnableIndexing(p_Info);
        }
        
        public Task EnableIndexingAsync(CesMasterInformation p_Info) {
            return base.Channel.EnableIndexingAsync(p_Info);
        }
        
        public void DisableLiveMonitoring(CesMasterInformation p_Info, string p_SourceName) {
            base.Channel.DisableLiveMonitoring(p_Info, p_SourceName);
        }
        
        public Task DisableLiveMonitoringAsync(CesMasterInformation p_Info, string p_SourceName) {
            return base.Channel.DisableLiveMonitoringAsync(p_Info, p_SourceName);
        }
        
        public void EnableLiveMonitoring(CesMasterInformation p_Info, string p_SourceName) {
            base.Channel.EnableLiveMonitoring(p_Info, p_SourceName);
        }
        
        public Task EnableLiveMonitoringAsync(CesMasterInformation p_Info, string p_SourceName) {
            return base.Channel.EnableLiveMonitoringAsync(p_Info, p_SourceName);
        }
        
        public void DisableIndexing(CesMasterInformation p_Info) {
            base.Channel.DisableIndexing(p_Info);
        }
        
        public Task DisableIndexingAsync(CesMasterInformation p_Info) {
            return base.Channel.DisableIndexingAsync(p_Info);
        }
        
        public void DisconnectCesMasterFromThisInstance(CesMasterInformation p_Info) {
            base.Channel.DisconnectCesMasterFromThisInstance(p_Info);
        }
        
        public Task DisconnectCesMasterFromThisInstanceAsync(CesMasterInformation p_Info) {
            return base.Channel.DisconnectCesMasterFromThisInstanceAsync(p_Info);
        }
        
        public void AddCollection(CesMasterInformation p_Info, CollectionConfig p_CollectionConfig) {
            base.Channel.AddCollection(p_Info, p_CollectionConfig);
        }
        
        public Task AddCollectionAsync(CesMasterInformation p_Info, CollectionConfig p_CollectionConfig) {
            return base.Channel.AddCollectionAsync(p_Info, p_CollectionConfig);
        }
        
        public List<string> GetCollectionNames(CesMasterInformation p_Info) {
            return base.Channel.GetCollectionNames(p_Info);
        }
        
        public Task<List<string>> GetCollectionNamesAsync(CesMasterInformation p_Info) {
            return base.Channel.GetCollectionNamesAsync(p_Info);
        }
        
        public void RemoveCollection(CesMasterInformation p_Info, string p_CollectionName) {
            base.Channel.RemoveCollection(p_Info, p_CollectionName);
        }
        
        public Task RemoveCollectionAsync(CesMasterInformation p_Info, string p_CollectionName) {
            return base.Channel.RemoveCollectionAsync(p_Info, p_CollectionName);
        }
        
        public void RenameCollection(CesMasterInformation p_Info, string p_CollectionName, string p_NewName) {
            base.Channel.RenameCollection(p_Info, p_CollectionName, p_NewName);
        }
        
        public Task RenameCollectionAsync(CesMasterInformation p_Info, string p_CollectionName, string p_NewName) {
            return base.Channel.RenameCollectionAsync(p_Info, p_CollectionName, p_NewName);
        }
        
        public void Crawler(CesMasterInformation p_Info, CrawlerConfig p_CrawlerConfig) {
            base.Channel.Crawler(p_Info, p_CrawlerConfig);
        }
        
        public Task CrawlerAsync(CesMasterInformation p_Info, CrawlerConfig p_CrawlerConfig) {
            return base.Channel.CrawlerAsync(p_Info, p_CrawlerConfig);
        }
        
        public void UpdateCrawlerSourceParameter(CesMasterInformation p_Info, string p_CrawlerName, CrawlerSourceParameterDefinition p_CrawlerSourceParameterDefinition) {
            base.Channel.UpdateCrawlerSourceParameter(p_Info, p_CrawlerName, p_CrawlerSourceParameterDefinition);
        }
        
        public Task UpdateCrawlerSourceParameterAsync(CesMasterInformation p_Info, string p_CrawlerName, CrawlerSourceParameterDefinition p_CrawlerSourceParameterDefinition) {
            return base.Channel.UpdateCrawlerSourceParameterAsync(p_Info, p_CrawlerName, p_CrawlerSourceParameterDefinition);
        }
        
        public void RemoveCrawler(CesMasterInformation p_Info, string p_CrawlerName) {
            base.Channel.RemoveCrawler(p_Info, p_CrawlerName);
        }
        
        public Task RemoveCrawlerAsync(CesMasterInformation p_Info, string p_CrawlerName) {
            return base.Channel.RemoveCrawlerAsync(p_Info, p_CrawlerName);
        }
        
        public List<CrawlerConfig> GetCrawlers(CesMasterInformation p_Info) {
            return base.Channel.GetCrawlers(p_Info);
        }
        
        public Task<List<CrawlerConfig>> GetCrawlersAsync(CesMasterInformation p_Info) {
            return base.Channel.GetCrawlersAsync(p_Info);
        }
        
        public List<CrawlerConfig> GetAllowedCrawlers(CesMasterInformation p_Info) {
            return base.Channel.GetAllowedCrawlers(p_Info);
        }
        
        public Task<List<CrawlerConfig>> GetAllowedCrawlersAsync(CesMasterInformation p_Info) {
            return base.Channel.GetAllowedCrawlersAsync(p_Info);
        }
        
        public void AddDetailedTask(CesMasterInformation p_Info, DetailedTaskConfig p_DetailedTaskConfig) {
            base.Channel.AddDetailedTask(p_Info, p_DetailedTaskConfig);
        }
        
        public Task AddDetailedTaskAsync(CesMasterInformation p_Info, DetailedTaskConfig p_DetailedTaskConfig) {
            return base.Channel.AddDetailedTaskAsync(p_Info, p_DetailedTaskConfig);
        }
        
        public void SetDetailedTask(CesMasterInformation p_Info, string p_SourceName, List<DetailedTaskConfig> p_DetailedTaskConfigs) {
            base.Channel.SetDetailedTask(p_Info, p_SourceName, p_DetailedTaskConfigs);
        }
        
        public Task SetDetailedTaskAsync(CesMasterInformation p_Info, string p_SourceName, List<DetailedTaskConfig> p_DetailedTaskConfigs) {
            return base.Channel.SetDetailedTaskAsync(p_Info, p_SourceName, p_DetailedTaskConfigs);
        }
        
        public void AddSecurityProvider(CesMasterInformation p_Info, SecurityProviderConfig p_SecurityProviderConfig) {
            base.Channel.AddSecurityProvider(p_Info, p_SecurityProviderConfig);
        }
        
        public Task AddSecurityProviderAsync(CesMasterInformation p_Info, SecurityProviderConfig p_SecurityProviderConfig) {
            return base.Channel.AddSecurityProviderAsync(p_Info, p_SecurityProviderConfig);
        }
        
        public void UpdateSecurityProvider(CesMasterInformation p_Info, SecurityProviderConfig p_SecurityProviderConfig) {
            base.Channel.UpdateSecurityProvider(p_Info, p_SecurityProviderConfig);
        }
        
        public Task UpdateSecurityProviderAsync(CesMasterInformation p_Info, SecurityProviderConfig p_SecurityProviderConfig) {
            return base.Channel.UpdateSecurityProviderAsync(p_Info, p_SecurityProviderConfig);
        }
        
        public void RemoveSecurityProvider(CesMasterInformation p_Info, string p_SecurityProviderName) {
            base.Channel.RemoveSecurityProvider(p_Info, p_SecurityProviderName);
        }
        
        public Task RemoveSecurityProviderAsync(CesMasterInformation p_Info, string p_SecurityProviderName) {
            return base.Channel.RemoveSecurityProviderAsync(p_Info, p_SecurityProviderName);
        }
        
        public List<SecurityProviderInformation> GetSecurityProviders(CesMasterInformation p_Info) {
            return base.Channel.GetSecurityProviders(p_Info);
        }
        
        public Task<List<SecurityProviderInformation>> GetSecurityProvidersAsync(CesMasterInformation p_Info) {
            return base.Channel.GetSecurityProvidersAsync(p_Info);
        }
        
        public void Source(CesMasterInformation p_Info, SourceConfig p_SourceConfig) {
            base.Channel.Source(p_Info, p_SourceConfig);
        }
        
        public Task SourceAsync(CesMasterInformation p_Info, SourceConfig p_SourceConfig) {
            return base.Channel.SourceAsync(p_Info, p_SourceConfig);
        }
        
        public void SourceInCollection(CesMasterInformation p_Info, SourceConfig p_SourceConfig, string p_CollectionName) {
            base.Channel.SourceInCollection(p_Info, p_SourceConfig, p_CollectionName);
        }
        
        public Task SourceInCollectionAsync(CesMasterInformation p_Info, SourceConfig p_SourceConfig, string p_CollectionName) {
            return base.Channel.SourceInCollectionAsync(p_Info, p_SourceConfig, p_CollectionName);
        }
        
        public void SourceInCollectionNoCleanup(CesMasterInformation p_Info, SourceConfig p_SourceConfig, string p_CollectionName) {
            base.Channel.SourceInCollectionNoCleanup(p_Info, p_SourceConfig, p_CollectionName);
        }
        
        public Task SourceInCollectionNoCleanupAsync(CesMasterInformation p_Info, SourceConfig p_SourceConfig, string p_CollectionName) {
            return base.Channel.SourceInCollectionNoCleanupAsync(p_Info, p_SourceConfig, p_CollectionName);
        }
        
        public void RemoveSource(CesMasterInformation p_Info, string p_SourceName) {
            base.Channel.RemoveSource(p_Info, p_SourceName);
        }
        
        public Task RemoveSourceAsync(CesMasterInformation p_Info, string p_SourceName) {
            return base.Channel.RemoveSourceAsync(p_Info, p_SourceName);
        }
        
        public void RemoveSourceFromCollection(CesMasterInformation p_Info, string p_SourceName, string p_CollectionName) {
            base.Channel.RemoveSourceFromCollection(p_Info, p_SourceName, p_CollectionName);
        }
        
        public Task RemoveSourceFromCollectionAsync(CesMasterInformation p_Info, string p_SourceName, string p_CollectionName) {
            return base.Channel.RemoveSourceFromCollectionAsync(p_Info, p_SourceName, p_CollectionName);
        }
        
        public List<string> GetSourceNames(CesMasterInformation p_Info) {
            return base.Channel.GetSourceNames(p_Info);
        }
        
        public Task<List<string>> GetSourceNamesAsync(CesMasterInformation p_Info) {
            return base.Channel.GetSourceNamesAsync(p_Info);
        }
        
        public List<string> GetSourceNamesInCollection(CesMasterInformation p_Info, string p_CollectionName) {
            return base.Channel.GetSourceNamesInCollection(p_Info, p_CollectionName);
        }
        
        public Task<List<string>> GetSourceNamesInCollectionAsync(CesMasterInformation p_Info, string p_CollectionName) {
            return base.Channel.GetSourceNamesInCollectionAsync(p_Info, p_CollectionName);
        }
        
        public SourceInformation GetSourceInformation(CesMasterInformation p_Info, SourceInformationConfig p_SourceInformationConfig) {
            return base.Channel.GetSourceInformation(p_Info, p_SourceInformationConfig);
        }
        
        public Task<SourceInformation> GetSourceInformationAsync(CesMasterInformation p_Info, SourceInformationConfig p_SourceInformationConfig) {
            return base.Channel.GetSourceInformationAsync(p_Info, p_SourceInformationConfig);
        }
        
        public List<SourceInformation> GetAllSourceInformation(CesMasterInformation p_Info, AllSourceInformationConfig p_AllSourceInformationConfig) {
            return base.Channel.GetAllSourceInformation(p_Info, p_AllSourceInformationConfig);
        }
        
        public Task<List<SourceInformation>> GetAllSourceInformationAsync(CesMasterInformation p_Info, AllSourceInformationConfig p_AllSourceInformationConfig) {
            return base.Channel.GetAllSourceInformationAsync(p_Info, p_AllSourceInformationConfig);
        }
        
        public SystemStatistics GetSystemStatistics(CesMasterInformation p_Info, SystemStatisticsConfig p_Config) {
            return base.Channel.GetSystemStatistics(p_Info, p_Config);
        }
        
        public Task<SystemStatistics> GetSystemStatisticsAsync(CesMasterInformation p_Info, SystemStatisticsConfig p_Config) {
            return base.Channel.GetSystemStatisticsAsync(p_Info, p_Config);
        }
        
        public void RebuildSource(CesMasterInformation p_Info, string p_Name) {
            base.Channel.RebuildSource(p_Info, p_Name);
        }
        
        public Task RebuildSourceAsync(CesMasterInformation p_Info, string p_Name) {
            return base.Channel.RebuildSourceAsync(p_Info, p_Name);
        }
        
        public void RefreshSource(CesMasterInformation p_Info, string p_Name) {
            base.Channel.RefreshSource(p_Info, p_Name);
        }
        
        public Task RefreshSourceAsync(CesMasterInformation p_Info, string p_Name) {
            return base.Channel.RefreshSourceAsync(p_Info, p_Name);
        }
        
        public void UpdateSecurityCache(CesMasterInformation p_Info, bool p_Rebuild) {
            base.Channel.UpdateSecurityCache(p_Info, p_Rebuild);
        }
        
        public Task UpdateSecurityCacheAsync(CesMasterInformation p_Info, bool p_Rebuild) {
            return base.Channel.UpdateSecurityCacheAsync(p_Info, p_Rebuild);
        }
        
        public void UpdateSecurityCachePermissions(CesMasterInformation p_Info) {
            base.Channel.UpdateSecurityCachePermissions(p_Info);
        }
        
        public Task UpdateSecurityCachePermissionsAsync(CesMasterInformation p_Info) {
            return base.Channel.UpdateSecurityCachePermissionsAsync(p_Info);
        }
        
        public void UpdateSecurityEntity(CesMasterInformation p_Info, string p_Descriptor, string p_SecurityProvider) {
            base.Channel.UpdateSecurityEntity(p_Info, p_Descriptor, p_SecurityProvider);
        }
        
        public Task UpdateSecurityEntityAsync(CesMasterInformation p_Info, string p_Descriptor, string p_SecurityProvider) {
            return base.Channel.UpdateSecurityEntityAsync(p_Info, p_Descriptor, p_SecurityProvider);
        }
        
        public void RefreshURI(CesMasterInformation p_Info, string p_SourceName, string p_Uri) {
            base.Channel.RefreshURI(p_Info, p_SourceName, p_Uri);
        }
        
        public Task RefreshURIAsync(CesMasterInformation p_Info, string p_SourceName, string p_Uri) {
            return base.Channel.RefreshURIAsync(p_Info, p_SourceName, p_Uri);
        }
        
        public void IncrementallyRefreshSource(CesMasterInformation p_Info, string p_Name) {
            base.Channel.IncrementallyRefreshSource(p_Info, p_Name);
        }
        
        public Task IncrementallyRefreshSourceAsync(CesMasterInformation p_Info, string p_Name) {
            return base.Channel.IncrementallyRefreshSourceAsync(p_Info, p_Name);
        }
        
        public void StopRefreshSource(CesMasterInformation p_Info, string p_Name) {
            base.Channel.StopRefreshSource(p_Info, p_Name);
        }
        
        public Task StopRefreshSourceAsync(CesMasterInformation p_Info, string p_Name) {
            return base.Channel.StopRefreshSourceAsync(p_Info, p_Name);
        }
        
        public void DisableSource(CesMasterInformation p_Info, string p_Name) {
            base.Channel.DisableSource(p_Info, p_Name);
        }
        
        public Task DisableSourceAsync(CesMasterInformation p_Info, string p_Name) {
            return base.Channel.DisableSourceAsync(p_Info, p_Name);
        }
        
        public void EnableSource(CesMasterInformation p_Info, string p_Name) {
            base.Channel.EnableSource(p_Info, p_Name);
        }
        
        public Task EnableSourceAsync(CesMasterInformation p_Info, string p_Name) {
            return base.Channel.EnableSourceAsync(p_Info, p_Name);
        }
        
        public void PauseRefreshSource(CesMasterInformation p_Info, string p_Name) {
            base.Channel.PauseRefreshSource(p_Info, p_Name);
        }
        
        public Task PauseRefreshSourceAsync(CesMasterInformation p_Info, string p_Name) {
            return base.Channel.PauseRefreshSourceAsync(p_Info, p_Name);
        }
        
        public void ResumeRefreshSource(CesMasterInformation p_Info, string p_Name) {
            base.Channel.ResumeRefreshSource(p_Info, p_Name);
        }
        
        public Task ResumeRefreshSourceAsync(CesMasterInformation p_Info, string p_Name) {
            return base.Channel.ResumeRefreshSourceAsync(p_Info, p_Name);
        }
        
        public SourceConfig GetSourceConfiguration(CesMasterInformation p_Info, string p_SourceName) {
            return base.Channel.GetSourceConfiguration(p_Info, p_SourceName);
        }
        
        public Task<SourceConfig> GetSourceConfigurationAsync(CesMasterInformation p_Info, string p_SourceName) {
            return base.Channel.GetSourceConfigurationAsync(p_Info, p_SourceName);
        }
        
        public string GetSourceCustomParameterFromFile(CesMasterInformation p_Info, string p_SourceName, string p_SourceCustomParameter) {
            return base.Channel.GetSourceCustomParameterFromFile(p_Info, p_SourceName, p_SourceCustomParameter);
        }
        
        public Task<string> GetSourceCustomParameterFromFileAsync(CesMasterInformation p_Info, string p_SourceName, string p_SourceCustomParameter) {
            return base.Channel.GetSourceCustomParameterFromFileAsync(p_Info, p_SourceName, p_SourceCustomParameter);
        }
        
        public void UpdateSourceConfiguration(CesMasterInformation p_Info, string p_SourceName, SourceConfig p_SourceConfig) {
            base.Channel.UpdateSourceConfiguration(p_Info, p_SourceName, p_SourceConfig);
        }
        
        public Task UpdateSourceConfigurationAsync(CesMasterInformation p_Info, string p_SourceName, SourceConfig p_SourceConfig) {
            return base.Channel.UpdateSourceConfigurationAsync(p_Info, p_SourceName, p_SourceConfig);
        }
        
        public Dictionary<string, string> GetSourceParameters(CesMasterInformation p_Info, string p_SourceName) {
            return base.Channel.GetSourceParameters(p_Info, p_SourceName);
        }
        
        public Task<Dictionary<string, string>> GetSourceParametersAsync(CesMasterInformation p_Info, string p_SourceName) {
            return base.Channel.GetSourceParametersAsync(p_Info, p_SourceName);
        }
        
        public void UpdateSourceParameters(CesMasterInformation p_Info, string p_SourceName, Dictionary<string, string> p_SourceParameters) {
            base.Channel.UpdateSourceParameters(p_Info, p_SourceName, p_SourceParameters);
        }
        
        public Task UpdateSourceParametersAsync(CesMasterInformation p_Info, string p_SourceName, Dictionary<string, string> p_SourceParameters) {
            return base.Channel.UpdateSourceParametersAsync(p_Info, p_SourceName, p_SourceParameters);
        }
        
        public void AddFieldSet(CesMasterInformation p_Info, string p_Name, string p_Description) {
            base.Channel.AddFieldSet(p_Info, p_Name, p_Description);
        }
        
        public Task AddFieldSetAsync(CesMasterInformation p_Info, string p_Name, string p_Description) {
            return base.Channel.AddFieldSetAsync(p_Info, p_Name, p_Description);
        }
        
        public List<FieldConfig> GetFieldsFromFieldSet(CesMasterInformation p_Info, string p_FieldSetName) {
            return base.Channel.GetFieldsFromFieldSet(p_Info, p_FieldSetName);
        }
        
        public Task<List<FieldConfig>> GetFieldsFromFieldSetAsync(CesMasterInformation p_Info, string p_FieldSetName) {
            return base.Channel.GetFieldsFromFieldSetAsync(p_Info, p_FieldSetName);
        }
        
        public void RemoveFieldSet(CesMasterInformation p_Info, string p_Name) {
            base.Channel.RemoveFieldSet(p_Info, p_Name);
        }
        
        public Task RemoveFieldSetAsync(CesMasterInformation p_Info, string p_Name) {
            return base.Channel.RemoveFieldSetAsync(p_Info, p_Name);
        }
        
        public void AddField(CesMasterInformation p_Info, FieldConfig p_FieldConfig) {
            base.Channel.AddField(p_Info, p_FieldConfig);
        }
        
        public Task AddFieldAsync(CesMasterInformation p_Info, FieldConfig p_FieldConfig) {
            return base.Channel.AddFieldAsync(p_Info, p_FieldConfig);
        }
        
        public void AddFields(CesMasterInformation p_Info, List<FieldConfig> p_FieldConfigs) {
            base.Channel.AddFields(p_Info, p_FieldConfigs);
        }
        
        public Task AddFieldsAsync(CesMasterInformation p_Info, List<FieldConfig> p_FieldConfigs) {
            return base.Channel.AddFieldsAsync(p_Info, p_FieldConfigs);
        }
        
        public List<RejectedFieldInformation> AddFieldsAndRetrieveRejections(CesMasterInformation p_Info, List<FieldConfig> p_FieldConfigs) {
            return base.Channel.AddFieldsAndRetrieveRejections(p_Info, p_FieldConfigs);
        }
        
        public Task<List<RejectedFieldInformation>> AddFieldsAndRetrieveRejectionsAsync(CesMasterInformation p_Info, List<FieldConfig> p_FieldConfigs) {
            return base.Channel.AddFieldsAndRetrieveRejectionsAsync(p_Info, p_FieldConfigs);
        }
        
        public List<FieldSetInformation> GetFieldSets(CesMasterInformation p_Info) {
            return base.Channel.GetFieldSets(p_Info);
        }
        
        public Task<List<FieldSetInformation>> GetFieldSetsAsync(CesMasterInformation p_Info) {
            return base.Channel.GetFieldSetsAsync(p_Info);
        }
        
        public void RemoveFieldFromFieldsSet(CesMasterInformation p_Info, string p_FieldSet, string p_FieldName) {
            base.Channel.RemoveFieldFromFieldsSet(p_Info, p_FieldSet, p_FieldName);
        }
        
        public Task RemoveFieldFromFieldsSetAsync(CesMasterInformation p_Info, string p_FieldSet, string p_FieldName) {
            return base.Channel.RemoveFieldFromFieldsSetAsync(p_Info, p_FieldSet, p_FieldName);
        }
        
        public void RemoveFieldsFromFieldsSet(CesMasterInformation p_Info, string p_FieldSet, List<string> p_FieldNames) {
            base.Channel.RemoveFieldsFromFieldsSet(p_Info, p_FieldSet, p_FieldNames);
        }
        
        public Task RemoveFieldsFromFieldsSetAsync(CesMasterInformation p_Info, string p_FieldSet, List<string> p_FieldNames) {
            return base.Channel.RemoveFieldsFromFieldsSetAsync(p_Info, p_FieldSet, p_FieldNames);
        }
        
        public void AddTagField(CesMasterInformation p_Info, string p_Name, string p_Description) {
            base.Channel.AddTagField(p_Info, p_Name, p_Description);
        }
        
        public Task AddTagFieldAsync(CesMasterInformation p_Info, string p_Name, string p_Description) {
            return base.Channel.AddTagFieldAsync(p_Info, p_Name, p_Description);
        }
        
        public List<TagField> GetTagFields(CesMasterInformation p_Info) {
            return base.Channel.GetTagFields(p_Info);
        }
        
        public Task<List<TagField>> GetTagFieldsAsync(CesMasterInformation p_Info) {
            return base.Channel.GetTagFieldsAsync(p_Info);
        }
        
        public bool LaunchNewCesMirror(CesMirrorInformation p_Info) {
            return base.Channel.LaunchNewCesMirror(p_Info);
        }
        
        public Task<bool> LaunchNewCesMirrorAsync(CesMirrorInformation p_Info) {
            return base.Channel.LaunchNewCesMirrorAsync(p_Info);
        }
        
        public void AddMirror(CesMasterInformation p_Info, MirrorConfig p_MirrorConfig) {
            base.Channel.AddMirror(p_Info, p_MirrorConfig);
        }
        
        public Task AddMirrorAsync(CesMasterInformation p_Info, MirrorConfig p_MirrorConfig) {
            return base.Channel.AddMirrorAsync(p_Info, p_MirrorConfig);
        }
        
        public void UpdateMirrorHostName(CesMasterInformation p_Info, string p_MirrorName, string p_NewHostName) {
            base.Channel.UpdateMirrorHostName(p_Info, p_MirrorName, p_NewHostName);
        }
        
        public Task UpdateMirrorHostNameAsync(CesMasterInformation p_Info, string p_MirrorName, string p_NewHostName) {
            return base.Channel.UpdateMirrorHostNameAsync(p_Info, p_MirrorName, p_NewHostName);
        }
        
        public void RemoveMirror(CesMasterInformation p_Info, string p_MirrorName) {
            base.Channel.RemoveMirror(p_Info, p_MirrorName);
        }
        
        public Task RemoveMirrorAsync(CesMasterInformation p_Info, string p_MirrorName) {
            return base.Channel.RemoveMirrorAsync(p_Info, p_MirrorName);
        }
        
        public void SynchronizeMirror(CesMasterInformation p_Info, string p_MirrorName) {
            base.Channel.SynchronizeMirror(p_Info, p_MirrorName);
        }
        
        public Task SynchronizeMirrorAsync(CesMasterInformation p_Info, string p_MirrorName) {
            return base.Channel.SynchronizeMirrorAsync(p_Info, p_MirrorName);
        }
        
        public void Update(int p_Version) {
            base.Channel.Update(p_Version);
        }
        
        public Task UpdateAsync(int p_Version) {
            return base.Channel.UpdateAsync(p_Version);
        }
        
        public void RunUpdateScript(string p_ScriptName) {
            base.Channel.RunUpdateScript(p_ScriptName);
        }
        
        public Task RunUpdateScriptAsync(string p_ScriptName) {
            return base.Channel.RunUpdateScriptAsync(p_ScriptName);
        }
        
        public string GetCesVersion() {
            return base.Channel.GetCesVersion();
        }
        
        public Task<string> GetCesVersionAsync() {
            return base.Channel.GetCesVersionAsync();
        }
        
        public bool IsFirstTimeSetupDone(CesMasterInformation p_Info) {
            return base.Channel.IsFirstTimeSetupDone(p_Info);
        }
        
        public Task<bool> IsFirstTimeSetupDoneAsync(CesMasterInformation p_Info) {
            return base.Channel.IsFirstTimeSetupDoneAsync(p_Info);
        }
        
        public void PerformFirstTimeSetup(CesMasterInformation p_Info) {
            base.Channel.PerformFirstTimeSetup(p_Info);
        }
        
        public Task PerformFirstTimeSetupAsync(CesMasterInformation p_Info) {
            return base.Channel.PerformFirstTimeSetupAsync(p_Info);
        }
        
        public LicenseConfig GetCesLicense(CesMasterInformation p_Info) {
            return base.Channel.GetCesLicense(p_Info);
        }
        
        public Task<LicenseConfig> GetCesLicenseAsync(CesMasterInformation p_Info) {
            return base.Channel.GetCesLicenseAsync(p_Info);
        }
        
        public string GetCesLicenseText(CesMasterInformation p_Info) {
            return base.Channel.GetCesLicenseText(p_Info);
        }
        
        public Task<string> GetCesLicenseTextAsync(CesMasterInformation p_Info) {
            return base.Channel.GetCesLicenseTextAsync(p_Info);
        }
        
        public void UpdateCesLicense(CesMasterInformation p_Info) {
            base.Channel.UpdateCesLicense(p_Info);
        }
        
        public Task UpdateCesLicenseAsync(CesMasterInformation p_Info) {
            return base.Channel.UpdateCesLicenseAsync(p_Info);
        }
        
        public void UpdateCesLicenseWithText(CesMasterInformation p_Info, string p_LicenseText) {
            base.Channel.UpdateCesLicenseWithText(p_Info, p_LicenseText);
        }
        
        public Task UpdateCesLicenseWithTextAsync(CesMasterInformation p_Info, string p_LicenseText) {
            return base.Channel.UpdateCesLicenseWithTextAsync(p_Info, p_LicenseText);
        }
        
        public SuperUserToken AddSuperUserToken(CesMasterInformation p_Info, string p_GrantedTo, string p_CreatedBy, System.DateTime p_CreationDate, System.DateTime p_StartDate, System.DateTime p_ExpirationDate, bool p_AllAccess) {
            return base.Channel.AddSuperUserToken(p_Info, p_GrantedTo, p_CreatedBy, p_CreationDate, p_StartDate, p_ExpirationDate, p_AllAccess);
        }
        
        public Task<SuperUserToken> AddSuperUserTokenAsync(CesMasterInformation p_Info, string p_GrantedTo, string p_CreatedBy, System.DateTime p_CreationDate, System.DateTime p_StartDate, System.DateTime p_ExpirationDate, bool p_AllAccess) {
            return base.Channel.AddSuperUserTokenAsync(p_Info, p_GrantedTo, p_CreatedBy, p_CreationDate, p_StartDate, p_ExpirationDate, p_AllAccess);
        }
        
        public void RevokeSuperUserToken(CesMasterInformation p_Info, string p_Name) {
            base.Channel.RevokeSuperUserToken(p_Info, p_Name);
        }
        
        public Task RevokeSuperUserTokenAsync(CesMasterInformation p_Info, string p_Name) {
            return base.Channel.RevokeSuperUserTokenAsync(p_Info, p_Name);
        }
        
        public void DeleteSuperUserToken(CesMasterInformation p_Info, string p_Name) {
            base.Channel.DeleteSuperUserToken(p_Info, p_Name);
        }
        
        public Task DeleteSuperUserTokenAsync(CesMasterInformation p_Info, string p_Name) {
            return base.Channel.DeleteSuperUserTokenAsync(p_Info, p_Name);
        }
        
        public List<SuperUserToken> GetAllSuperUserTokens(CesMasterInformation p_Info) {
            return base.Channel.GetAllSuperUserTokens(p_Info);
        }
        
        public Task<List<SuperUserToken>> GetAllSuperUserTokensAsync(CesMasterInformation p_Info) {
            return base.Channel.GetAllSuperUserTokensAsync(p_Info);
        }
        
        public List<ExportedTag> GetExportedTags(CesMasterInformation p_Info) {
            return base.Channel.GetExportedTags(p_Info);
        }
        
        public Task<List<ExportedTag>> GetExportedTagsAsync(CesMasterInformation p_Info) {
            return base.Channel.GetExportedTagsAsync(p_Info);
        }
        
        public RankingConfig GetRanking(CesMasterInformation p_Info) {
            return base.Channel.GetRanking(p_Info);
        }
        
        public Task<RankingConfig> GetRankingAsync(CesMasterInformation p_Info) {
            return base.Channel.GetRankingAsync(p_Info);
        }
        
        public void UpdateRanking(CesMasterInformation p_Info, RankingConfig p_Config) {
            base.Channel.UpdateRanking(p_Info, p_Config);
        }
        
        public Task UpdateRankingAsync(CesMasterInformation p_Info, RankingConfig p_Config) {
            return base.Channel.UpdateRankingAsync(p_Info, p_Config);
        }
        
        public List<string> GetStopWords(CesMasterInformation p_Info) {
            return base.Channel.GetStopWords(p_Info);
        }
        
        public Task<List<string>> GetStopWordsAsync(CesMasterInformation p_Info) {
            return base.Channel.GetStopWordsAsync(p_Info);
        }
        
        public void UpdateStopWords(CesMasterInformation p_Info, List<string> p_StopWords) {
            base.Channel.UpdateStopWords(p_Info, p_StopWords);
        }
        
        public Task UpdateStopWordsAsync(CesMasterInformation p_Info, List<string> p_StopWords) {
            return base.Channel.UpdateStopWordsAsync(p_Info, p_StopWords);
        }
        
        public List<ThesaurusEntry> GetThesaurus(CesMasterInformation p_Info) {
            return base.Channel.GetThesaurus(p_Info);
        }
        
        public Task<List<ThesaurusEntry>> GetThesaurusAsync(CesMasterInformation p_Info) {
            return base.Channel.GetThesaurusAsync(p_Info);
        }
        
        public void UpdateThesaurus(CesMasterInformation p_Info, List<ThesaurusEntry> p_ThesaurusEntries) {
            base.Channel.UpdateThesaurus(p_Info, p_ThesaurusEntries);
        }
        
        public Task UpdateThesaurusAsync(CesMasterInformation p_Info, List<ThesaurusEntry> p_ThesaurusEntries) {
            return base.Channel.UpdateThesaurusAsync(p_Info, p_ThesaurusEntries);
        }
        
        public void AddUserIdentity(CesMasterInformation p_Info, UserIdentityConfig p_UserIdentityConfig) {
            base.Channel.AddUserIdentity(p_Info, p_UserIdentityConfig);
        }
        
        public Task AddUserIdentityAsync(CesMasterInformation p_Info, UserIdentityConfig p_UserIdentityConfig) {
            return base.Channel.AddUserIdentityAsync(p_Info, p_UserIdentityConfig);
        }
        
        public void UpdateUserIdentity(CesMasterInformation p_Info, UserIdentityConfig p_UserIdentityConfig) {
            base.Channel.UpdateUserIdentity(p_Info, p_UserIdentityConfig);
        }
        
        public Task UpdateUserIdentityAsync(CesMasterInformation p_Info, UserIdentityConfig p_UserIdentityConfig) {
            return base.Channel.UpdateUserIdentityAsync(p_Info, p_UserIdentityConfig);
        }
        
        public void RemoveUserIdentity(CesMasterInformation p_Info, string p_UserIdentityName) {
            base.Channel.RemoveUserIdentity(p_Info, p_UserIdentityName);
        }
        
        public Task RemoveUserIdentityAsync(CesMasterInformation p_Info, string p_UserIdentityName) {
            return base.Channel.RemoveUserIdentityAsync(p_Info, p_UserIdentityName);
        }
        
        public List<UserIdentityConfig> GetUserIdentities(CesMasterInformation p_Info) {
            return base.Channel.GetUserIdentities(p_Info);
        }
        
        public Task<List<UserIdentityConfig>> GetUserIdentitiesAsync(CesMasterInformation p_Info) {
            return base.Channel.GetUserIdentitiesAsync(p_Info);
        }
        
        public string GetAdminServiceBuildNumber() {
            return base.Channel.GetAdminServiceBuildNumber();
        }
        
        public Task<string> GetAdminServiceBuildNumberAsync() {
            return base.Channel.GetAdminServiceBuildNumberAsync();
        }
        
        public bool EnsureDriveIsMounted(string p_DriveRootPath) {
            return base.Channel.EnsureDriveIsMounted(p_DriveRootPath);
        }
        
        public Task<bool> EnsureDriveIsMountedAsync(string p_DriveRootPath) {
            return base.Channel.EnsureDriveIsMountedAsync(p_DriveRootPath);
        }
        
        public List<string> ListAllServices() {
            return base.Channel.ListAllServices();
        }
        
        public Task<List<string>> ListAllServicesAsync() {
            return base.Channel.ListAllServicesAsync();
        }
        
        public void CreateWindowsAccount(string p_UserName, string p_Password, string p_DisplayName, string p_Description, bool p_CanChangePwd, bool p_PwdExpires) {
            base.Channel.CreateWindowsAccount(p_UserName, p_Password, p_DisplayName, p_Description, p_CanChangePwd, p_PwdExpires);
        }
        
        public Task CreateWindowsAccountAsync(string p_UserName, string p_Password, string p_DisplayName, string p_Description, bool p_CanChangePwd, bool p_PwdExpires) {
            return base.Channel.CreateWindowsAccountAsync(p_UserName, p_Password, p_DisplayName, p_Description, p_CanChangePwd, p_PwdExpires);
        }
        
        public void RemoveWindowsAccount(string p_UserName) {
            base.Channel.RemoveWindowsAccount(p_UserName);
        }
        
        public Task RemoveWindowsAccountAsync(string p_UserName) {
            return base.Channel.RemoveWindowsAccountAsync(p_UserName);
        }
        
        public List<string> ListWindowsAccounts() {
            return base.Channel.ListWindowsAccounts();
        }
        
        public Task<List<string>> ListWindowsAccountsAsync() {
            return base.Channel.ListWindowsAccountsAsync();
        }
        
        public void AddCesAdministrator(CesMasterInformation p_Info, CesAdministratorInformation p_CesAdministratorInformation) {
            base.Channel.AddCesAdministrator(p_Info, p_CesAdministratorInformation);
        }
        
        public Task AddCesAdministratorAsync(CesMasterInformation p_Info, CesAdministratorInformation p_CesAdministratorInformation) {
            return base.Channel.AddCesAdministratorAsync(p_Info, p_CesAdministratorInformation);
        }
        
        public void RemoveCesAdministrator(CesMasterInformation p_Info, CesAdministratorInformation p_CesAdministratorInformation) {
            base.Channel.RemoveCesAdministrator(p_Info, p_CesAdministratorInformation);
        }
        
        public Task RemoveCesAdministratorAsync(CesMasterInformation p_Info, CesAdministratorInformation p_CesAdministratorInformation) {
            return base.Channel.RemoveCesAdministratorAsync(p_Info, p_CesAdministratorInformation);
        }
        
        public List<CesAdministratorInformation> ListCesAdministrators(CesMasterInformation p_Info) {
            return base.Channel.ListCesAdministrators(p_Info);
        }
        
        public Task<List<CesAdministratorInformation>> ListCesAdministratorsAsync(CesMasterInformation p_Info) {
            return base.Channel.ListCesAdministratorsAsync(p_Info);
        }
        
        public int GetNumberOfDeletedDocumentsToProcessInSource(CesMasterInformation p_Info, string p_SourceName) {
            return base.Channel.GetNumberOfDeletedDocumentsToProcessInSource(p_Info, p_SourceName);
        }
        
        public Task<int> GetNumberOfDeletedDocumentsToProcessInSourceAsync(CesMasterInformation p_Info, string p_SourceName) {
            return base.Channel.GetNumberOfDeletedDocumentsToProcessInSourceAsync(p_Info, p_SourceName);
        }
        
        public int GetNumberOfDocumentsInSource(CesMasterInformation p_Info, string p_SourceName) {
            return base.Channel.GetNumberOfDocumentsInSource(p_Info, p_SourceName);
        }
        
        public Task<int> GetNumberOfDocumentsInSourceAsync(CesMasterInformation p_Info, string p_SourceName) {
            return base.Channel.GetNumberOfDocumentsInSourceAsync(p_Info, p_SourceName);
        }
        
        public SourceStatus GetSourceStatus(CesMasterInformation p_Info, string p_SourceName) {
            return base.Channel.GetSourceStatus(p_Info, p_SourceName);
        }
        
        public Task<SourceStatus> GetSourceStatusAsync(CesMasterInformation p_Info, string p_SourceName) {
            return base.Channel.GetSourceStatusAsync(p_Info, p_SourceName);
        }
        
        public bool IsSecurityProviderValid(CesMasterInformation p_Info, string p_SecurityProviderName) {
            return base.Channel.IsSecurityProviderValid(p_Info, p_SecurityProviderName);
        }
        
        public Task<bool> IsSecurityProviderValidAsync(CesMasterInformation p_Info, string p_SecurityProviderName) {
            return base.Channel.IsSecurityProviderValidAsync(p_Info, p_SecurityProviderName);
        }
        
        public void AddDocumentTypesSet(CesMasterInformation p_Info, DocumentTypesSetsConfig p_DocumentTypesSetsConfig) {
            base.Channel.AddDocumentTypesSet(p_Info, p_DocumentTypesSetsConfig);
        }
        
        public Task AddDocumentTypesSetAsync(CesMasterInformation p_Info, DocumentTypesSetsConfig p_DocumentTypesSetsConfig) {
            return base.Channel.AddDocumentTypesSetAsync(p_Info, p_DocumentTypesSetsConfig);
        }
        
        public List<DocumentTypesSetsConfig> GetDocumentTypesSets(CesMasterInformation p_Info) {
            return base.Channel.GetDocumentTypesSets(p_Info);
        }
        
        public Task<List<DocumentTypesSetsConfig>> GetDocumentTypesSetsAsync(CesMasterInformation p_Info) {
            return base.Channel.GetDocumentTypesSetsAsync(p_Info);
        }

        public void AddForeignKeys(CesMasterInformation p_Info, List<ForeignKeyConfig> p_ForeignKeys)
        {
            base.Channel.AddForeignKeys(p_Info, p_ForeignKeys);
        }

        public Task AddForeignKeysAsync(CesMasterInformation p_Info, List<ForeignKeyConfig> p_ForeignKeys)
        {
            return base.Channel.AddForeignKeysAsync(p_Info, p_ForeignKeys);
        }

        public List<ForeignKeyConfig> GetForeignKeys(CesMasterInformation p_Info)
        {
            return base.Channel.GetForeignKeys(p_Info);
        }

        public Task<List<ForeignKeyConfig>> GetForeignKeysAsync(CesMasterInformation p_Info)
        {
            return base.Channel.GetForeignKeysAsync(p_Info);
        }

        public void RemoveForeignKeys(CesMasterInformation p_Info, List<ForeignKeyConfig> p_ForeignKeys)
        {
            base.Channel.RemoveForeignKeys(p_Info, p_ForeignKeys);
        }

        public Task RemoveForeignKeysAsync(CesMasterInformation p_Info, List<ForeignKeyConfig> p_ForeignKeys)
        {
            return base.Channel.RemoveForeignKeysAsync(p_Info, p_ForeignKeys);
        }

        public void ConfigureSearchApiService() {
            base.Channel.ConfigureSearchApiService();
        }
        
        public Task ConfigureSearchApiServiceAsync() {
            return base.Channel.ConfigureSearchApiServiceAsync();
        }
        
        public string Authenticate(string p_Username, string p_Password) {
            return base.Channel.Authenticate(p_Username, p_Password);
        }
        
        public Task<string> AuthenticateAsync(string p_Username, string p_Password) {
            return base.Channel.AuthenticateAsync(p_Username, p_Password);
        }
        
        public void AddAllowedUser(string p_Username, string p_Password) {
            base.Channel.AddAllowedUser(p_Username, p_Password);
        }
        
        public Task AddAllowedUserAsync(string p_Username, string p_Password) {
            return base.Channel.AddAllowedUserAsync(p_Username, p_Password);
        }
        
        public void ChangeAllowedUserPassword(string p_Username, string p_OldPassword, string p_NewPassword) {
            base.Channel.ChangeAllowedUserPassword(p_Username, p_OldPassword, p_NewPassword);
        }
        
        public Task ChangeAllowedUserPasswordAsync(string p_Username, string p_OldPassword, string p_NewPassword) {
            return base.Channel.ChangeAllowedUserPasswordAsync(p_Username, p_OldPassword, p_NewPassword);
        }
    }
}
