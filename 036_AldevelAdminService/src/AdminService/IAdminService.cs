namespace Aldevel.AdminService.AdminService {
    using System.Collections.Generic;
    using System.Threading.Tasks;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AdminService.IAdminService")]
    public interface IAdminService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetAllowedUsersNames", ReplyAction="http://tempuri.org/IAdminService/GetAllowedUsersNamesResponse")]
        System.Collections.Generic.List<string> GetAllowedUsersNames();
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetAllowedUsersNames", ReplyAction="http://tempuri.org/IAdminService/GetAllowedUsersNamesResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<string>> GetAllowedUsersNamesAsync();
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveAllowedUser", ReplyAction="http://tempuri.org/IAdminService/RemoveAllowedUserResponse")]
        void RemoveAllowedUser(string p_Username);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveAllowedUser", ReplyAction="http://tempuri.org/IAdminService/RemoveAllowedUserResponse")]
        System.Threading.Tasks.Task RemoveAllowedUserAsync(string p_Username);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveAllMirrorsFromConfig", ReplyAction="http://tempuri.org/IAdminService/RemoveAllMirrorsFromConfigResponse")]
        void RemoveAllMirrorsFromConfig(string basePath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveAllMirrorsFromConfig", ReplyAction="http://tempuri.org/IAdminService/RemoveAllMirrorsFromConfigResponse")]
        System.Threading.Tasks.Task RemoveAllMirrorsFromConfigAsync(string basePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetTopResults", ReplyAction="http://tempuri.org/IAdminService/GetTopResultsResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.TopResultEntry> GetTopResults(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetTopResults", ReplyAction="http://tempuri.org/IAdminService/GetTopResultsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.TopResultEntry>> GetTopResultsAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddTopResult", ReplyAction="http://tempuri.org/IAdminService/AddTopResultResponse")]
        int AddTopResult(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.TopResultEntry p_TopResult);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddTopResult", ReplyAction="http://tempuri.org/IAdminService/AddTopResultResponse")]
        System.Threading.Tasks.Task<int> AddTopResultAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.TopResultEntry p_TopResult);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateTopResult", ReplyAction="http://tempuri.org/IAdminService/UpdateTopResultResponse")]
        void UpdateTopResult(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.TopResultEntry p_TopResult);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateTopResult", ReplyAction="http://tempuri.org/IAdminService/UpdateTopResultResponse")]
        System.Threading.Tasks.Task UpdateTopResultAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.TopResultEntry p_TopResult);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveTopResult", ReplyAction="http://tempuri.org/IAdminService/RemoveTopResultResponse")]
        void RemoveTopResult(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, int p_TopResultId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveTopResult", ReplyAction="http://tempuri.org/IAdminService/RemoveTopResultResponse")]
        System.Threading.Tasks.Task RemoveTopResultAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, int p_TopResultId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/IsCesMasterInitialized", ReplyAction="http://tempuri.org/IAdminService/IsCesMasterInitializedResponse")]
        bool IsCesMasterInitialized(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/IsCesMasterInitialized", ReplyAction="http://tempuri.org/IAdminService/IsCesMasterInitializedResponse")]
        System.Threading.Tasks.Task<bool> IsCesMasterInitializedAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/Ping", ReplyAction="http://tempuri.org/IAdminService/PingResponse")]
        void Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/Ping", ReplyAction="http://tempuri.org/IAdminService/PingResponse")]
        System.Threading.Tasks.Task PingAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/LaunchNewCesMaster", ReplyAction="http://tempuri.org/IAdminService/LaunchNewCesMasterResponse")]
        bool LaunchNewCesMaster(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/LaunchNewCesMaster", ReplyAction="http://tempuri.org/IAdminService/LaunchNewCesMasterResponse")]
        System.Threading.Tasks.Task<bool> LaunchNewCesMasterAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/BindCesToHost", ReplyAction="http://tempuri.org/IAdminService/BindCesToHostResponse")]
        bool BindCesToHost(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/BindCesToHost", ReplyAction="http://tempuri.org/IAdminService/BindCesToHostResponse")]
        System.Threading.Tasks.Task<bool> BindCesToHostAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/CopyAndLaunchNewCesMasterFromAnExistingCesMasterOnTheSameHost" +
            "", ReplyAction="http://tempuri.org/IAdminService/CopyAndLaunchNewCesMasterFromAnExistingCesMasterOnTheSameHostResponse")]
        bool CopyAndLaunchNewCesMasterFromAnExistingCesMasterOnTheSameHost(Aldevel.AdminService.AdminService.CesMasterInformation p_ExistingMaster, Aldevel.AdminService.AdminService.CesMasterInformation p_NewMasterToCreate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/CopyAndLaunchNewCesMasterFromAnExistingCesMasterOnTheSameHost" +
            "", ReplyAction="http://tempuri.org/IAdminService/CopyAndLaunchNewCesMasterFromAnExistingCesMasterOnTheSameHostResponse")]
        System.Threading.Tasks.Task<bool> CopyAndLaunchNewCesMasterFromAnExistingCesMasterOnTheSameHostAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_ExistingMaster, Aldevel.AdminService.AdminService.CesMasterInformation p_NewMasterToCreate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/BackupCesMasterToLocation", ReplyAction="http://tempuri.org/IAdminService/BackupCesMasterToLocationResponse")]
        bool BackupCesMasterToLocation(Aldevel.AdminService.AdminService.CesMasterInformation p_ExistingMaster, string p_PathToCopyCesMasterInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/BackupCesMasterToLocation", ReplyAction="http://tempuri.org/IAdminService/BackupCesMasterToLocationResponse")]
        System.Threading.Tasks.Task<bool> BackupCesMasterToLocationAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_ExistingMaster, string p_PathToCopyCesMasterInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RestoreBackupCesMasterFromLocation", ReplyAction="http://tempuri.org/IAdminService/RestoreBackupCesMasterFromLocationResponse")]
        bool RestoreBackupCesMasterFromLocation(Aldevel.AdminService.AdminService.CesMasterInformation p_ExistingMaster, string p_PathToGetCesMasterBackup);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RestoreBackupCesMasterFromLocation", ReplyAction="http://tempuri.org/IAdminService/RestoreBackupCesMasterFromLocationResponse")]
        System.Threading.Tasks.Task<bool> RestoreBackupCesMasterFromLocationAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_ExistingMaster, string p_PathToGetCesMasterBackup);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DeleteCesMaster", ReplyAction="http://tempuri.org/IAdminService/DeleteCesMasterResponse")]
        bool DeleteCesMaster(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DeleteCesMaster", ReplyAction="http://tempuri.org/IAdminService/DeleteCesMasterResponse")]
        System.Threading.Tasks.Task<bool> DeleteCesMasterAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UnbindCesFromHost", ReplyAction="http://tempuri.org/IAdminService/UnbindCesFromHostResponse")]
        bool UnbindCesFromHost(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UnbindCesFromHost", ReplyAction="http://tempuri.org/IAdminService/UnbindCesFromHostResponse")]
        System.Threading.Tasks.Task<bool> UnbindCesFromHostAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/StopCesMaster", ReplyAction="http://tempuri.org/IAdminService/StopCesMasterResponse")]
        void StopCesMaster(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/StopCesMaster", ReplyAction="http://tempuri.org/IAdminService/StopCesMasterResponse")]
        System.Threading.Tasks.Task StopCesMasterAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/StartCesMaster", ReplyAction="http://tempuri.org/IAdminService/StartCesMasterResponse")]
        void StartCesMaster(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/StartCesMaster", ReplyAction="http://tempuri.org/IAdminService/StartCesMasterResponse")]
        System.Threading.Tasks.Task StartCesMasterAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DeleteCesMirror", ReplyAction="http://tempuri.org/IAdminService/DeleteCesMirrorResponse")]
        bool DeleteCesMirror(Aldevel.AdminService.AdminService.CesMirrorInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DeleteCesMirror", ReplyAction="http://tempuri.org/IAdminService/DeleteCesMirrorResponse")]
        System.Threading.Tasks.Task<bool> DeleteCesMirrorAsync(Aldevel.AdminService.AdminService.CesMirrorInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/StopCesMirror", ReplyAction="http://tempuri.org/IAdminService/StopCesMirrorResponse")]
        void StopCesMirror(Aldevel.AdminService.AdminService.CesMirrorInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/StopCesMirror", ReplyAction="http://tempuri.org/IAdminService/StopCesMirrorResponse")]
        System.Threading.Tasks.Task StopCesMirrorAsync(Aldevel.AdminService.AdminService.CesMirrorInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/StartCesMirror", ReplyAction="http://tempuri.org/IAdminService/StartCesMirrorResponse")]
        void StartCesMirror(Aldevel.AdminService.AdminService.CesMirrorInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/StartCesMirror", ReplyAction="http://tempuri.org/IAdminService/StartCesMirrorResponse")]
        System.Threading.Tasks.Task StartCesMirrorAsync(Aldevel.AdminService.AdminService.CesMirrorInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/SwitchToReadOnlyMode", ReplyAction="http://tempuri.org/IAdminService/SwitchToReadOnlyModeResponse")]
        void SwitchToReadOnlyMode(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/SwitchToReadOnlyMode", ReplyAction="http://tempuri.org/IAdminService/SwitchToReadOnlyModeResponse")]
        System.Threading.Tasks.Task SwitchToReadOnlyModeAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/IsQueriesEnabled", ReplyAction="http://tempuri.org/IAdminService/IsQueriesEnabledResponse")]
        bool IsQueriesEnabled(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/IsQueriesEnabled", ReplyAction="http://tempuri.org/IAdminService/IsQueriesEnabledResponse")]
        System.Threading.Tasks.Task<bool> IsQueriesEnabledAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/IsInReadOnlyMode", ReplyAction="http://tempuri.org/IAdminService/IsInReadOnlyModeResponse")]
        bool IsInReadOnlyMode(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/IsInReadOnlyMode", ReplyAction="http://tempuri.org/IAdminService/IsInReadOnlyModeResponse")]
        System.Threading.Tasks.Task<bool> IsInReadOnlyModeAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/IsIndexingEnabled", ReplyAction="http://tempuri.org/IAdminService/IsIndexingEnabledResponse")]
        bool IsIndexingEnabled(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/IsIndexingEnabled", ReplyAction="http://tempuri.org/IAdminService/IsIndexingEnabledResponse")]
        System.Threading.Tasks.Task<bool> IsIndexingEnabledAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/SwitchToReadWriteMode", ReplyAction="http://tempuri.org/IAdminService/SwitchToReadWriteModeResponse")]
        void SwitchToReadWriteMode(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/SwitchToReadWriteMode", ReplyAction="http://tempuri.org/IAdminService/SwitchToReadWriteModeResponse")]
        System.Threading.Tasks.Task SwitchToReadWriteModeAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/EnableIndexing", ReplyAction="http://tempuri.org/IAdminService/EnableIndexingResponse")]
        void EnableIndexing(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/EnableIndexing", ReplyAction="http://tempuri.org/IAdminService/EnableIndexingResponse")]
        System.Threading.Tasks.Task EnableIndexingAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DisableLiveMonitoring", ReplyAction="http://tempuri.org/IAdminService/DisableLiveMonitoringResponse")]
        void DisableLiveMonitoring(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DisableLiveMonitoring", ReplyAction="http://tempuri.org/IAdminService/DisableLiveMonitoringResponse")]
        System.Threading.Tasks.Task DisableLiveMonitoringAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/EnableLiveMonitoring", ReplyAction="http://tempuri.org/IAdminService/EnableLiveMonitoringResponse")]
        void EnableLiveMonitoring(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/EnableLiveMonitoring", ReplyAction="http://tempuri.org/IAdminService/EnableLiveMonitoringResponse")]
        System.Threading.Tasks.Task EnableLiveMonitoringAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DisableIndexing", ReplyAction="http://tempuri.org/IAdminService/DisableIndexingResponse")]
        void DisableIndexing(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DisableIndexing", ReplyAction="http://tempuri.org/IAdminService/DisableIndexingResponse")]
        System.Threading.Tasks.Task DisableIndexingAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DisconnectCesMasterFromThisInstance", ReplyAction="http://tempuri.org/IAdminService/DisconnectCesMasterFromThisInstanceResponse")]
        void DisconnectCesMasterFromThisInstance(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DisconnectCesMasterFromThisInstance", ReplyAction="http://tempuri.org/IAdminService/DisconnectCesMasterFromThisInstanceResponse")]
        System.Threading.Tasks.Task DisconnectCesMasterFromThisInstanceAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddCollection", ReplyAction="http://tempuri.org/IAdminService/AddCollectionResponse")]
        void AddCollection(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.CollectionConfig p_CollectionConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddCollection", ReplyAction="http://tempuri.org/IAdminService/AddCollectionResponse")]
        System.Threading.Tasks.Task AddCollectionAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.CollectionConfig p_CollectionConfig);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetCollectionNames", ReplyAction="http://tempuri.org/IAdminService/GetCollectionNamesResponse")]
        System.Collections.Generic.List<string> GetCollectionNames(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetCollectionNames", ReplyAction="http://tempuri.org/IAdminService/GetCollectionNamesResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<string>> GetCollectionNamesAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveCollection", ReplyAction="http://tempuri.org/IAdminService/RemoveCollectionResponse")]
        void RemoveCollection(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_CollectionName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveCollection", ReplyAction="http://tempuri.org/IAdminService/RemoveCollectionResponse")]
        System.Threading.Tasks.Task RemoveCollectionAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_CollectionName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RenameCollection", ReplyAction="http://tempuri.org/IAdminService/RenameCollectionResponse")]
        void RenameCollection(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_CollectionName, string p_NewName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RenameCollection", ReplyAction="http://tempuri.org/IAdminService/RenameCollectionResponse")]
        System.Threading.Tasks.Task RenameCollectionAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_CollectionName, string p_NewName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/Crawler", ReplyAction="http://tempuri.org/IAdminService/CrawlerResponse")]
        void Crawler(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.CrawlerConfig p_CrawlerConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/Crawler", ReplyAction="http://tempuri.org/IAdminService/CrawlerResponse")]
        System.Threading.Tasks.Task CrawlerAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.CrawlerConfig p_CrawlerConfig);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateCrawlerSourceParameter", ReplyAction="http://tempuri.org/IAdminService/UpdateCrawlerSourceParameterResponse")]
        void UpdateCrawlerSourceParameter(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_CrawlerName, Aldevel.AdminService.AdminService.CrawlerSourceParameterDefinition p_CrawlerSourceParameterDefinition);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateCrawlerSourceParameter", ReplyAction="http://tempuri.org/IAdminService/UpdateCrawlerSourceParameterResponse")]
        System.Threading.Tasks.Task UpdateCrawlerSourceParameterAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_CrawlerName, Aldevel.AdminService.AdminService.CrawlerSourceParameterDefinition p_CrawlerSourceParameterDefinition);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveCrawler", ReplyAction="http://tempuri.org/IAdminService/RemoveCrawlerResponse")]
        void RemoveCrawler(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_CrawlerName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveCrawler", ReplyAction="http://tempuri.org/IAdminService/RemoveCrawlerResponse")]
        System.Threading.Tasks.Task RemoveCrawlerAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_CrawlerName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetCrawlers", ReplyAction="http://tempuri.org/IAdminService/GetCrawlersResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.CrawlerConfig> GetCrawlers(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetCrawlers", ReplyAction="http://tempuri.org/IAdminService/GetCrawlersResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.CrawlerConfig>> GetCrawlersAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetAllowedCrawlers", ReplyAction="http://tempuri.org/IAdminService/GetAllowedCrawlersResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.CrawlerConfig> GetAllowedCrawlers(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetAllowedCrawlers", ReplyAction="http://tempuri.org/IAdminService/GetAllowedCrawlersResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.CrawlerConfig>> GetAllowedCrawlersAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddDetailedTask", ReplyAction="http://tempuri.org/IAdminService/AddDetailedTaskResponse")]
        void AddDetailedTask(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.DetailedTaskConfig p_DetailedTaskConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddDetailedTask", ReplyAction="http://tempuri.org/IAdminService/AddDetailedTaskResponse")]
        System.Threading.Tasks.Task AddDetailedTaskAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.DetailedTaskConfig p_DetailedTaskConfig);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/SetDetailedTask", ReplyAction="http://tempuri.org/IAdminService/SetDetailedTaskResponse")]
        void SetDetailedTask(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName, System.Collections.Generic.List<Aldevel.AdminService.AdminService.DetailedTaskConfig> p_DetailedTaskConfigs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/SetDetailedTask", ReplyAction="http://tempuri.org/IAdminService/SetDetailedTaskResponse")]
        System.Threading.Tasks.Task SetDetailedTaskAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName, System.Collections.Generic.List<Aldevel.AdminService.AdminService.DetailedTaskConfig> p_DetailedTaskConfigs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddSecurityProvider", ReplyAction="http://tempuri.org/IAdminService/AddSecurityProviderResponse")]
        void AddSecurityProvider(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.SecurityProviderConfig p_SecurityProviderConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddSecurityProvider", ReplyAction="http://tempuri.org/IAdminService/AddSecurityProviderResponse")]
        System.Threading.Tasks.Task AddSecurityProviderAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.SecurityProviderConfig p_SecurityProviderConfig);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateSecurityProvider", ReplyAction="http://tempuri.org/IAdminService/UpdateSecurityProviderResponse")]
        void UpdateSecurityProvider(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.SecurityProviderConfig p_SecurityProviderConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateSecurityProvider", ReplyAction="http://tempuri.org/IAdminService/UpdateSecurityProviderResponse")]
        System.Threading.Tasks.Task UpdateSecurityProviderAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.SecurityProviderConfig p_SecurityProviderConfig);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveSecurityProvider", ReplyAction="http://tempuri.org/IAdminService/RemoveSecurityProviderResponse")]
        void RemoveSecurityProvider(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SecurityProviderName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveSecurityProvider", ReplyAction="http://tempuri.org/IAdminService/RemoveSecurityProviderResponse")]
        System.Threading.Tasks.Task RemoveSecurityProviderAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SecurityProviderName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSecurityProviders", ReplyAction="http://tempuri.org/IAdminService/GetSecurityProvidersResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.SecurityProviderInformation> GetSecurityProviders(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSecurityProviders", ReplyAction="http://tempuri.org/IAdminService/GetSecurityProvidersResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.SecurityProviderInformation>> GetSecurityProvidersAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/Source", ReplyAction="http://tempuri.org/IAdminService/SourceResponse")]
        void Source(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.SourceConfig p_SourceConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/Source", ReplyAction="http://tempuri.org/IAdminService/SourceResponse")]
        System.Threading.Tasks.Task SourceAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.SourceConfig p_SourceConfig);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/SourceInCollection", ReplyAction="http://tempuri.org/IAdminService/SourceInCollectionResponse")]
        void SourceInCollection(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.SourceConfig p_SourceConfig, string p_CollectionName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/SourceInCollection", ReplyAction="http://tempuri.org/IAdminService/SourceInCollectionResponse")]
        System.Threading.Tasks.Task SourceInCollectionAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.SourceConfig p_SourceConfig, string p_CollectionName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/SourceInCollectionNoCleanup", ReplyAction="http://tempuri.org/IAdminService/SourceInCollectionNoCleanupResponse")]
        void SourceInCollectionNoCleanup(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.SourceConfig p_SourceConfig, string p_CollectionName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/SourceInCollectionNoCleanup", ReplyAction="http://tempuri.org/IAdminService/SourceInCollectionNoCleanupResponse")]
        System.Threading.Tasks.Task SourceInCollectionNoCleanupAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.SourceConfig p_SourceConfig, string p_CollectionName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveSource", ReplyAction="http://tempuri.org/IAdminService/RemoveSourceResponse")]
        void RemoveSource(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveSource", ReplyAction="http://tempuri.org/IAdminService/RemoveSourceResponse")]
        System.Threading.Tasks.Task RemoveSourceAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveSourceFromCollection", ReplyAction="http://tempuri.org/IAdminService/RemoveSourceFromCollectionResponse")]
        void RemoveSourceFromCollection(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName, string p_CollectionName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveSourceFromCollection", ReplyAction="http://tempuri.org/IAdminService/RemoveSourceFromCollectionResponse")]
        System.Threading.Tasks.Task RemoveSourceFromCollectionAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName, string p_CollectionName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSourceNames", ReplyAction="http://tempuri.org/IAdminService/GetSourceNamesResponse")]
        System.Collections.Generic.List<string> GetSourceNames(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSourceNames", ReplyAction="http://tempuri.org/IAdminService/GetSourceNamesResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<string>> GetSourceNamesAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSourceNamesInCollection", ReplyAction="http://tempuri.org/IAdminService/GetSourceNamesInCollectionResponse")]
        System.Collections.Generic.List<string> GetSourceNamesInCollection(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_CollectionName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSourceNamesInCollection", ReplyAction="http://tempuri.org/IAdminService/GetSourceNamesInCollectionResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<string>> GetSourceNamesInCollectionAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_CollectionName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSourceInformation", ReplyAction="http://tempuri.org/IAdminService/GetSourceInformationResponse")]
        Aldevel.AdminService.AdminService.SourceInformation GetSourceInformation(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.SourceInformationConfig p_SourceInformationConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSourceInformation", ReplyAction="http://tempuri.org/IAdminService/GetSourceInformationResponse")]
        System.Threading.Tasks.Task<Aldevel.AdminService.AdminService.SourceInformation> GetSourceInformationAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.SourceInformationConfig p_SourceInformationConfig);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetAllSourceInformation", ReplyAction="http://tempuri.org/IAdminService/GetAllSourceInformationResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.SourceInformation> GetAllSourceInformation(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.AllSourceInformationConfig p_AllSourceInformationConfig);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetAllSourceInformation", ReplyAction="http://tempuri.org/IAdminService/GetAllSourceInformationResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.SourceInformation>> GetAllSourceInformationAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.AllSourceInformationConfig p_AllSourceInformationConfig);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSystemStatistics", ReplyAction="http://tempuri.org/IAdminService/GetSystemStatisticsResponse")]
        Aldevel.AdminService.AdminService.SystemStatistics GetSystemStatistics(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.SystemStatisticsConfig p_Config);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSystemStatistics", ReplyAction="http://tempuri.org/IAdminService/GetSystemStatisticsResponse")]
        System.Threading.Tasks.Task<Aldevel.AdminService.AdminService.SystemStatistics> GetSystemStatisticsAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.SystemStatisticsConfig p_Config);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RebuildSource", ReplyAction="http://tempuri.org/IAdminService/RebuildSourceResponse")]
        void RebuildSource(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RebuildSource", ReplyAction="http://tempuri.org/IAdminService/RebuildSourceResponse")]
        System.Threading.Tasks.Task RebuildSourceAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RefreshSource", ReplyAction="http://tempuri.org/IAdminService/RefreshSourceResponse")]
        void RefreshSource(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RefreshSource", ReplyAction="http://tempuri.org/IAdminService/RefreshSourceResponse")]
        System.Threading.Tasks.Task RefreshSourceAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateSecurityCache", ReplyAction="http://tempuri.org/IAdminService/UpdateSecurityCacheResponse")]
        void UpdateSecurityCache(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, bool p_Rebuild);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateSecurityCache", ReplyAction="http://tempuri.org/IAdminService/UpdateSecurityCacheResponse")]
        System.Threading.Tasks.Task UpdateSecurityCacheAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, bool p_Rebuild);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateSecurityCachePermissions", ReplyAction="http://tempuri.org/IAdminService/UpdateSecurityCachePermissionsResponse")]
        void UpdateSecurityCachePermissions(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateSecurityCachePermissions", ReplyAction="http://tempuri.org/IAdminService/UpdateSecurityCachePermissionsResponse")]
        System.Threading.Tasks.Task UpdateSecurityCachePermissionsAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateSecurityEntity", ReplyAction="http://tempuri.org/IAdminService/UpdateSecurityEntityResponse")]
        void UpdateSecurityEntity(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Descriptor, string p_SecurityProvider);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateSecurityEntity", ReplyAction="http://tempuri.org/IAdminService/UpdateSecurityEntityResponse")]
        System.Threading.Tasks.Task UpdateSecurityEntityAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Descriptor, string p_SecurityProvider);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RefreshURI", ReplyAction="http://tempuri.org/IAdminService/RefreshURIResponse")]
        void RefreshURI(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName, string p_Uri);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RefreshURI", ReplyAction="http://tempuri.org/IAdminService/RefreshURIResponse")]
        System.Threading.Tasks.Task RefreshURIAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName, string p_Uri);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/IncrementallyRefreshSource", ReplyAction="http://tempuri.org/IAdminService/IncrementallyRefreshSourceResponse")]
        void IncrementallyRefreshSource(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/IncrementallyRefreshSource", ReplyAction="http://tempuri.org/IAdminService/IncrementallyRefreshSourceResponse")]
        System.Threading.Tasks.Task IncrementallyRefreshSourceAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/StopRefreshSource", ReplyAction="http://tempuri.org/IAdminService/StopRefreshSourceResponse")]
        void StopRefreshSource(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/StopRefreshSource", ReplyAction="http://tempuri.org/IAdminService/StopRefreshSourceResponse")]
        System.Threading.Tasks.Task StopRefreshSourceAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DisableSource", ReplyAction="http://tempuri.org/IAdminService/DisableSourceResponse")]
        void DisableSource(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DisableSource", ReplyAction="http://tempuri.org/IAdminService/DisableSourceResponse")]
        System.Threading.Tasks.Task DisableSourceAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/EnableSource", ReplyAction="http://tempuri.org/IAdminService/EnableSourceResponse")]
        void EnableSource(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/EnableSource", ReplyAction="http://tempuri.org/IAdminService/EnableSourceResponse")]
        System.Threading.Tasks.Task EnableSourceAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/PauseRefreshSource", ReplyAction="http://tempuri.org/IAdminService/PauseRefreshSourceResponse")]
        void PauseRefreshSource(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/PauseRefreshSource", ReplyAction="http://tempuri.org/IAdminService/PauseRefreshSourceResponse")]
        System.Threading.Tasks.Task PauseRefreshSourceAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ResumeRefreshSource", ReplyAction="http://tempuri.org/IAdminService/ResumeRefreshSourceResponse")]
        void ResumeRefreshSource(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ResumeRefreshSource", ReplyAction="http://tempuri.org/IAdminService/ResumeRefreshSourceResponse")]
        System.Threading.Tasks.Task ResumeRefreshSourceAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSourceConfiguration", ReplyAction="http://tempuri.org/IAdminService/GetSourceConfigurationResponse")]
        Aldevel.AdminService.AdminService.SourceConfig GetSourceConfiguration(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSourceConfiguration", ReplyAction="http://tempuri.org/IAdminService/GetSourceConfigurationResponse")]
        System.Threading.Tasks.Task<Aldevel.AdminService.AdminService.SourceConfig> GetSourceConfigurationAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSourceCustomParameterFromFile", ReplyAction="http://tempuri.org/IAdminService/GetSourceCustomParameterFromFileResponse")]
        string GetSourceCustomParameterFromFile(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName, string p_SourceCustomParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSourceCustomParameterFromFile", ReplyAction="http://tempuri.org/IAdminService/GetSourceCustomParameterFromFileResponse")]
        System.Threading.Tasks.Task<string> GetSourceCustomParameterFromFileAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName, string p_SourceCustomParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateSourceConfiguration", ReplyAction="http://tempuri.org/IAdminService/UpdateSourceConfigurationResponse")]
        void UpdateSourceConfiguration(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName, Aldevel.AdminService.AdminService.SourceConfig p_SourceConfig);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateSourceConfiguration", ReplyAction="http://tempuri.org/IAdminService/UpdateSourceConfigurationResponse")]
        System.Threading.Tasks.Task UpdateSourceConfigurationAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName, Aldevel.AdminService.AdminService.SourceConfig p_SourceConfig);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSourceParameters", ReplyAction="http://tempuri.org/IAdminService/GetSourceParametersResponse")]
        System.Collections.Generic.Dictionary<string, string> GetSourceParameters(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSourceParameters", ReplyAction="http://tempuri.org/IAdminService/GetSourceParametersResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, string>> GetSourceParametersAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateSourceParameters", ReplyAction="http://tempuri.org/IAdminService/UpdateSourceParametersResponse")]
        void UpdateSourceParameters(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName, System.Collections.Generic.Dictionary<string, string> p_SourceParameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateSourceParameters", ReplyAction="http://tempuri.org/IAdminService/UpdateSourceParametersResponse")]
        System.Threading.Tasks.Task UpdateSourceParametersAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName, System.Collections.Generic.Dictionary<string, string> p_SourceParameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddFieldSet", ReplyAction="http://tempuri.org/IAdminService/AddFieldSetResponse")]
        void AddFieldSet(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name, string p_Description);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddFieldSet", ReplyAction="http://tempuri.org/IAdminService/AddFieldSetResponse")]
        System.Threading.Tasks.Task AddFieldSetAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name, string p_Description);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetFieldsFromFieldSet", ReplyAction="http://tempuri.org/IAdminService/GetFieldsFromFieldSetResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.FieldConfig> GetFieldsFromFieldSet(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_FieldSetName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetFieldsFromFieldSet", ReplyAction="http://tempuri.org/IAdminService/GetFieldsFromFieldSetResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.FieldConfig>> GetFieldsFromFieldSetAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_FieldSetName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveFieldSet", ReplyAction="http://tempuri.org/IAdminService/RemoveFieldSetResponse")]
        void RemoveFieldSet(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveFieldSet", ReplyAction="http://tempuri.org/IAdminService/RemoveFieldSetResponse")]
        System.Threading.Tasks.Task RemoveFieldSetAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddField", ReplyAction="http://tempuri.org/IAdminService/AddFieldResponse")]
        void AddField(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.FieldConfig p_FieldConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddField", ReplyAction="http://tempuri.org/IAdminService/AddFieldResponse")]
        System.Threading.Tasks.Task AddFieldAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.FieldConfig p_FieldConfig);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddFields", ReplyAction="http://tempuri.org/IAdminService/AddFieldsResponse")]
        void AddFields(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, System.Collections.Generic.List<Aldevel.AdminService.AdminService.FieldConfig> p_FieldConfigs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddFields", ReplyAction="http://tempuri.org/IAdminService/AddFieldsResponse")]
        System.Threading.Tasks.Task AddFieldsAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, System.Collections.Generic.List<Aldevel.AdminService.AdminService.FieldConfig> p_FieldConfigs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddFieldsAndRetrieveRejections", ReplyAction="http://tempuri.org/IAdminService/AddFieldsAndRetrieveRejectionsResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.RejectedFieldInformation> AddFieldsAndRetrieveRejections(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, System.Collections.Generic.List<Aldevel.AdminService.AdminService.FieldConfig> p_FieldConfigs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddFieldsAndRetrieveRejections", ReplyAction="http://tempuri.org/IAdminService/AddFieldsAndRetrieveRejectionsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.RejectedFieldInformation>> AddFieldsAndRetrieveRejectionsAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, System.Collections.Generic.List<Aldevel.AdminService.AdminService.FieldConfig> p_FieldConfigs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetFieldSets", ReplyAction="http://tempuri.org/IAdminService/GetFieldSetsResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.FieldSetInformation> GetFieldSets(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetFieldSets", ReplyAction="http://tempuri.org/IAdminService/GetFieldSetsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.FieldSetInformation>> GetFieldSetsAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveFieldFromFieldsSet", ReplyAction="http://tempuri.org/IAdminService/RemoveFieldFromFieldsSetResponse")]
        void RemoveFieldFromFieldsSet(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_FieldSet, string p_FieldName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveFieldFromFieldsSet", ReplyAction="http://tempuri.org/IAdminService/RemoveFieldFromFieldsSetResponse")]
        System.Threading.Tasks.Task RemoveFieldFromFieldsSetAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_FieldSet, string p_FieldName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveFieldsFromFieldsSet", ReplyAction="http://tempuri.org/IAdminService/RemoveFieldsFromFieldsSetResponse")]
        void RemoveFieldsFromFieldsSet(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_FieldSet, System.Collections.Generic.List<string> p_FieldNames);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveFieldsFromFieldsSet", ReplyAction="http://tempuri.org/IAdminService/RemoveFieldsFromFieldsSetResponse")]
        System.Threading.Tasks.Task RemoveFieldsFromFieldsSetAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_FieldSet, System.Collections.Generic.List<string> p_FieldNames);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddTagField", ReplyAction="http://tempuri.org/IAdminService/AddTagFieldResponse")]
        void AddTagField(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name, string p_Description);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddTagField", ReplyAction="http://tempuri.org/IAdminService/AddTagFieldResponse")]
        System.Threading.Tasks.Task AddTagFieldAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name, string p_Description);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetTagFields", ReplyAction="http://tempuri.org/IAdminService/GetTagFieldsResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.TagField> GetTagFields(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetTagFields", ReplyAction="http://tempuri.org/IAdminService/GetTagFieldsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.TagField>> GetTagFieldsAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/LaunchNewCesMirror", ReplyAction="http://tempuri.org/IAdminService/LaunchNewCesMirrorResponse")]
        bool LaunchNewCesMirror(Aldevel.AdminService.AdminService.CesMirrorInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/LaunchNewCesMirror", ReplyAction="http://tempuri.org/IAdminService/LaunchNewCesMirrorResponse")]
        System.Threading.Tasks.Task<bool> LaunchNewCesMirrorAsync(Aldevel.AdminService.AdminService.CesMirrorInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddMirror", ReplyAction="http://tempuri.org/IAdminService/AddMirrorResponse")]
        void AddMirror(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.MirrorConfig p_MirrorConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddMirror", ReplyAction="http://tempuri.org/IAdminService/AddMirrorResponse")]
        System.Threading.Tasks.Task AddMirrorAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.MirrorConfig p_MirrorConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateMirrorHostName", ReplyAction="http://tempuri.org/IAdminService/UpdateMirrorHostNameResponse")]
        void UpdateMirrorHostName(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_MirrorName, string p_NewHostName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateMirrorHostName", ReplyAction="http://tempuri.org/IAdminService/UpdateMirrorHostNameResponse")]
        System.Threading.Tasks.Task UpdateMirrorHostNameAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_MirrorName, string p_NewHostName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveMirror", ReplyAction="http://tempuri.org/IAdminService/RemoveMirrorResponse")]
        void RemoveMirror(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_MirrorName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveMirror", ReplyAction="http://tempuri.org/IAdminService/RemoveMirrorResponse")]
        System.Threading.Tasks.Task RemoveMirrorAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_MirrorName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/SynchronizeMirror", ReplyAction="http://tempuri.org/IAdminService/SynchronizeMirrorResponse")]
        void SynchronizeMirror(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_MirrorName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/SynchronizeMirror", ReplyAction="http://tempuri.org/IAdminService/SynchronizeMirrorResponse")]
        System.Threading.Tasks.Task SynchronizeMirrorAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_MirrorName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/Update", ReplyAction="http://tempuri.org/IAdminService/UpdateResponse")]
        void Update(int p_Version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/Update", ReplyAction="http://tempuri.org/IAdminService/UpdateResponse")]
        System.Threading.Tasks.Task UpdateAsync(int p_Version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RunUpdateScript", ReplyAction="http://tempuri.org/IAdminService/RunUpdateScriptResponse")]
        void RunUpdateScript(string p_ScriptName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RunUpdateScript", ReplyAction="http://tempuri.org/IAdminService/RunUpdateScriptResponse")]
        System.Threading.Tasks.Task RunUpdateScriptAsync(string p_ScriptName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetCesVersion", ReplyAction="http://tempuri.org/IAdminService/GetCesVersionResponse")]
        string GetCesVersion();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetCesVersion", ReplyAction="http://tempuri.org/IAdminService/GetCesVersionResponse")]
        System.Threading.Tasks.Task<string> GetCesVersionAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/IsFirstTimeSetupDone", ReplyAction="http://tempuri.org/IAdminService/IsFirstTimeSetupDoneResponse")]
        bool IsFirstTimeSetupDone(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/IsFirstTimeSetupDone", ReplyAction="http://tempuri.org/IAdminService/IsFirstTimeSetupDoneResponse")]
        System.Threading.Tasks.Task<bool> IsFirstTimeSetupDoneAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/PerformFirstTimeSetup", ReplyAction="http://tempuri.org/IAdminService/PerformFirstTimeSetupResponse")]
        void PerformFirstTimeSetup(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/PerformFirstTimeSetup", ReplyAction="http://tempuri.org/IAdminService/PerformFirstTimeSetupResponse")]
        System.Threading.Tasks.Task PerformFirstTimeSetupAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetCesLicense", ReplyAction="http://tempuri.org/IAdminService/GetCesLicenseResponse")]
        Aldevel.AdminService.AdminService.LicenseConfig GetCesLicense(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetCesLicense", ReplyAction="http://tempuri.org/IAdminService/GetCesLicenseResponse")]
        System.Threading.Tasks.Task<Aldevel.AdminService.AdminService.LicenseConfig> GetCesLicenseAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetCesLicenseText", ReplyAction="http://tempuri.org/IAdminService/GetCesLicenseTextResponse")]
        string GetCesLicenseText(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetCesLicenseText", ReplyAction="http://tempuri.org/IAdminService/GetCesLicenseTextResponse")]
        System.Threading.Tasks.Task<string> GetCesLicenseTextAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateCesLicense", ReplyAction="http://tempuri.org/IAdminService/UpdateCesLicenseResponse")]
        void UpdateCesLicense(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateCesLicense", ReplyAction="http://tempuri.org/IAdminService/UpdateCesLicenseResponse")]
        System.Threading.Tasks.Task UpdateCesLicenseAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateCesLicenseWithText", ReplyAction="http://tempuri.org/IAdminService/UpdateCesLicenseWithTextResponse")]
        void UpdateCesLicenseWithText(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_LicenseText);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateCesLicenseWithText", ReplyAction="http://tempuri.org/IAdminService/UpdateCesLicenseWithTextResponse")]
        System.Threading.Tasks.Task UpdateCesLicenseWithTextAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_LicenseText);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddSuperUserToken", ReplyAction="http://tempuri.org/IAdminService/AddSuperUserTokenResponse")]
        Aldevel.AdminService.AdminService.SuperUserToken AddSuperUserToken(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_GrantedTo, string p_CreatedBy, System.DateTime p_CreationDate, System.DateTime p_StartDate, System.DateTime p_ExpirationDate, bool p_AllAccess);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddSuperUserToken", ReplyAction="http://tempuri.org/IAdminService/AddSuperUserTokenResponse")]
        System.Threading.Tasks.Task<Aldevel.AdminService.AdminService.SuperUserToken> AddSuperUserTokenAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_GrantedTo, string p_CreatedBy, System.DateTime p_CreationDate, System.DateTime p_StartDate, System.DateTime p_ExpirationDate, bool p_AllAccess);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RevokeSuperUserToken", ReplyAction="http://tempuri.org/IAdminService/RevokeSuperUserTokenResponse")]
        void RevokeSuperUserToken(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RevokeSuperUserToken", ReplyAction="http://tempuri.org/IAdminService/RevokeSuperUserTokenResponse")]
        System.Threading.Tasks.Task RevokeSuperUserTokenAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DeleteSuperUserToken", ReplyAction="http://tempuri.org/IAdminService/DeleteSuperUserTokenResponse")]
        void DeleteSuperUserToken(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DeleteSuperUserToken", ReplyAction="http://tempuri.org/IAdminService/DeleteSuperUserTokenResponse")]
        System.Threading.Tasks.Task DeleteSuperUserTokenAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetAllSuperUserTokens", ReplyAction="http://tempuri.org/IAdminService/GetAllSuperUserTokensResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.SuperUserToken> GetAllSuperUserTokens(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetAllSuperUserTokens", ReplyAction="http://tempuri.org/IAdminService/GetAllSuperUserTokensResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.SuperUserToken>> GetAllSuperUserTokensAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetExportedTags", ReplyAction="http://tempuri.org/IAdminService/GetExportedTagsResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.ExportedTag> GetExportedTags(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetExportedTags", ReplyAction="http://tempuri.org/IAdminService/GetExportedTagsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.ExportedTag>> GetExportedTagsAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetRanking", ReplyAction="http://tempuri.org/IAdminService/GetRankingResponse")]
        Aldevel.AdminService.AdminService.RankingConfig GetRanking(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetRanking", ReplyAction="http://tempuri.org/IAdminService/GetRankingResponse")]
        System.Threading.Tasks.Task<Aldevel.AdminService.AdminService.RankingConfig> GetRankingAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateRanking", ReplyAction="http://tempuri.org/IAdminService/UpdateRankingResponse")]
        void UpdateRanking(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.RankingConfig p_Config);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateRanking", ReplyAction="http://tempuri.org/IAdminService/UpdateRankingResponse")]
        System.Threading.Tasks.Task UpdateRankingAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.RankingConfig p_Config);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetStopWords", ReplyAction="http://tempuri.org/IAdminService/GetStopWordsResponse")]
        System.Collections.Generic.List<string> GetStopWords(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetStopWords", ReplyAction="http://tempuri.org/IAdminService/GetStopWordsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<string>> GetStopWordsAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateStopWords", ReplyAction="http://tempuri.org/IAdminService/UpdateStopWordsResponse")]
        void UpdateStopWords(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, System.Collections.Generic.List<string> p_StopWords);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateStopWords", ReplyAction="http://tempuri.org/IAdminService/UpdateStopWordsResponse")]
        System.Threading.Tasks.Task UpdateStopWordsAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, System.Collections.Generic.List<string> p_StopWords);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetThesaurus", ReplyAction="http://tempuri.org/IAdminService/GetThesaurusResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.ThesaurusEntry> GetThesaurus(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetThesaurus", ReplyAction="http://tempuri.org/IAdminService/GetThesaurusResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.ThesaurusEntry>> GetThesaurusAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateThesaurus", ReplyAction="http://tempuri.org/IAdminService/UpdateThesaurusResponse")]
        void UpdateThesaurus(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, System.Collections.Generic.List<Aldevel.AdminService.AdminService.ThesaurusEntry> p_ThesaurusEntries);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateThesaurus", ReplyAction="http://tempuri.org/IAdminService/UpdateThesaurusResponse")]
        System.Threading.Tasks.Task UpdateThesaurusAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, System.Collections.Generic.List<Aldevel.AdminService.AdminService.ThesaurusEntry> p_ThesaurusEntries);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddUserIdentity", ReplyAction="http://tempuri.org/IAdminService/AddUserIdentityResponse")]
        void AddUserIdentity(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.UserIdentityConfig p_UserIdentityConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddUserIdentity", ReplyAction="http://tempuri.org/IAdminService/AddUserIdentityResponse")]
        System.Threading.Tasks.Task AddUserIdentityAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.UserIdentityConfig p_UserIdentityConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateUserIdentity", ReplyAction="http://tempuri.org/IAdminService/UpdateUserIdentityResponse")]
        void UpdateUserIdentity(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.UserIdentityConfig p_UserIdentityConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateUserIdentity", ReplyAction="http://tempuri.org/IAdminService/UpdateUserIdentityResponse")]
        System.Threading.Tasks.Task UpdateUserIdentityAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.UserIdentityConfig p_UserIdentityConfig);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveUserIdentity", ReplyAction="http://tempuri.org/IAdminService/RemoveUserIdentityResponse")]
        void RemoveUserIdentity(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_UserIdentityName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveUserIdentity", ReplyAction="http://tempuri.org/IAdminService/RemoveUserIdentityResponse")]
        System.Threading.Tasks.Task RemoveUserIdentityAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_UserIdentityName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetUserIdentities", ReplyAction="http://tempuri.org/IAdminService/GetUserIdentitiesResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.UserIdentityConfig> GetUserIdentities(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetUserIdentities", ReplyAction="http://tempuri.org/IAdminService/GetUserIdentitiesResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.UserIdentityConfig>> GetUserIdentitiesAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetAdminServiceBuildNumber", ReplyAction="http://tempuri.org/IAdminService/GetAdminServiceBuildNumberResponse")]
        string GetAdminServiceBuildNumber();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetAdminServiceBuildNumber", ReplyAction="http://tempuri.org/IAdminService/GetAdminServiceBuildNumberResponse")]
        System.Threading.Tasks.Task<string> GetAdminServiceBuildNumberAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/EnsureDriveIsMounted", ReplyAction="http://tempuri.org/IAdminService/EnsureDriveIsMountedResponse")]
        bool EnsureDriveIsMounted(string p_DriveRootPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/EnsureDriveIsMounted", ReplyAction="http://tempuri.org/IAdminService/EnsureDriveIsMountedResponse")]
        System.Threading.Tasks.Task<bool> EnsureDriveIsMountedAsync(string p_DriveRootPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ListAllServices", ReplyAction="http://tempuri.org/IAdminService/ListAllServicesResponse")]
        System.Collections.Generic.List<string> ListAllServices();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ListAllServices", ReplyAction="http://tempuri.org/IAdminService/ListAllServicesResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<string>> ListAllServicesAsync();

        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/CreateWindowsAccount", ReplyAction="http://tempuri.org/IAdminService/CreateWindowsAccountResponse")]
        void CreateWindowsAccount(string p_UserName, string p_Password, string p_DisplayName, string p_Description, bool p_CanChangePwd, bool p_PwdExpires);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/CreateWindowsAccount", ReplyAction="http://tempuri.org/IAdminService/CreateWindowsAccountResponse")]
        System.Threading.Tasks.Task CreateWindowsAccountAsync(string p_UserName, string p_Password, string p_DisplayName, string p_Description, bool p_CanChangePwd, bool p_PwdExpires);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveWindowsAccount", ReplyAction="http://tempuri.org/IAdminService/RemoveWindowsAccountResponse")]
        void RemoveWindowsAccount(string p_UserName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveWindowsAccount", ReplyAction="http://tempuri.org/IAdminService/RemoveWindowsAccountResponse")]
        System.Threading.Tasks.Task RemoveWindowsAccountAsync(string p_UserName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ListWindowsAccounts", ReplyAction="http://tempuri.org/IAdminService/ListWindowsAccountsResponse")]
        System.Collections.Generic.List<string> ListWindowsAccounts();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ListWindowsAccounts", ReplyAction="http://tempuri.org/IAdminService/ListWindowsAccountsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<string>> ListWindowsAccountsAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddCesAdministrator", ReplyAction="http://tempuri.org/IAdminService/AddCesAdministratorResponse")]
        void AddCesAdministrator(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.CesAdministratorInformation p_CesAdministratorInformation);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddCesAdministrator", ReplyAction="http://tempuri.org/IAdminService/AddCesAdministratorResponse")]
        System.Threading.Tasks.Task AddCesAdministratorAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.CesAdministratorInformation p_CesAdministratorInformation);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveCesAdministrator", ReplyAction="http://tempuri.org/IAdminService/RemoveCesAdministratorResponse")]
        void RemoveCesAdministrator(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.CesAdministratorInformation p_CesAdministratorInformation);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveCesAdministrator", ReplyAction="http://tempuri.org/IAdminService/RemoveCesAdministratorResponse")]
        System.Threading.Tasks.Task RemoveCesAdministratorAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.CesAdministratorInformation p_CesAdministratorInformation);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ListCesAdministrators", ReplyAction="http://tempuri.org/IAdminService/ListCesAdministratorsResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.CesAdministratorInformation> ListCesAdministrators(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ListCesAdministrators", ReplyAction="http://tempuri.org/IAdminService/ListCesAdministratorsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.CesAdministratorInformation>> ListCesAdministratorsAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetNumberOfDeletedDocumentsToProcessInSource", ReplyAction="http://tempuri.org/IAdminService/GetNumberOfDeletedDocumentsToProcessInSourceResponse")]
        int GetNumberOfDeletedDocumentsToProcessInSource(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetNumberOfDeletedDocumentsToProcessInSource", ReplyAction="http://tempuri.org/IAdminService/GetNumberOfDeletedDocumentsToProcessInSourceResponse")]
        System.Threading.Tasks.Task<int> GetNumberOfDeletedDocumentsToProcessInSourceAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetNumberOfDocumentsInSource", ReplyAction="http://tempuri.org/IAdminService/GetNumberOfDocumentsInSourceResponse")]
        int GetNumberOfDocumentsInSource(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetNumberOfDocumentsInSource", ReplyAction="http://tempuri.org/IAdminService/GetNumberOfDocumentsInSourceResponse")]
        System.Threading.Tasks.Task<int> GetNumberOfDocumentsInSourceAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSourceStatus", ReplyAction="http://tempuri.org/IAdminService/GetSourceStatusResponse")]
        Aldevel.AdminService.AdminService.SourceStatus GetSourceStatus(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetSourceStatus", ReplyAction="http://tempuri.org/IAdminService/GetSourceStatusResponse")]
        System.Threading.Tasks.Task<Aldevel.AdminService.AdminService.SourceStatus> GetSourceStatusAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SourceName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/IsSecurityProviderValid", ReplyAction="http://tempuri.org/IAdminService/IsSecurityProviderValidResponse")]
        bool IsSecurityProviderValid(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SecurityProviderName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/IsSecurityProviderValid", ReplyAction="http://tempuri.org/IAdminService/IsSecurityProviderValidResponse")]
        System.Threading.Tasks.Task<bool> IsSecurityProviderValidAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, string p_SecurityProviderName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddDocumentTypesSet", ReplyAction="http://tempuri.org/IAdminService/AddDocumentTypesSetResponse")]
        void AddDocumentTypesSet(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.DocumentTypesSetsConfig p_DocumentTypesSetsConfig);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddDocumentTypesSet", ReplyAction="http://tempuri.org/IAdminService/AddDocumentTypesSetResponse")]
        System.Threading.Tasks.Task AddDocumentTypesSetAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, Aldevel.AdminService.AdminService.DocumentTypesSetsConfig p_DocumentTypesSetsConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetDocumentTypesSets", ReplyAction="http://tempuri.org/IAdminService/GetDocumentTypesSetsResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.DocumentTypesSetsConfig> GetDocumentTypesSets(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetDocumentTypesSets", ReplyAction="http://tempuri.org/IAdminService/GetDocumentTypesSetsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.DocumentTypesSetsConfig>> GetDocumentTypesSetsAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddForeignKeys", ReplyAction="http://tempuri.org/IAdminService/AddForeignKeysResponse")]
        void AddForeignKeys(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, System.Collections.Generic.List<Aldevel.AdminService.AdminService.ForeignKeyConfig> p_ForeignKeys);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddForeignKeys", ReplyAction="http://tempuri.org/IAdminService/AddForeignKeysResponse")]
        System.Threading.Tasks.Task AddForeignKeysAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, System.Collections.Generic.List<Aldevel.AdminService.AdminService.ForeignKeyConfig> p_ForeignKeys);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetForeignKeys", ReplyAction="http://tempuri.org/IAdminService/GetForeignKeysResponse")]
        System.Collections.Generic.List<Aldevel.AdminService.AdminService.ForeignKeyConfig> GetForeignKeys(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetForeignKeys", ReplyAction="http://tempuri.org/IAdminService/GetForeignKeysResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<Aldevel.AdminService.AdminService.ForeignKeyConfig>> GetForeignKeysAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveForeignKeys", ReplyAction="http://tempuri.org/IAdminService/RemoveForeignKeysResponse")]
        void RemoveForeignKeys(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, System.Collections.Generic.List<Aldevel.AdminService.AdminService.ForeignKeyConfig> p_ForeignKeys);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveForeignKeys", ReplyAction="http://tempuri.org/IAdminService/RemoveForeignKeysResponse")]
        System.Threading.Tasks.Task RemoveForeignKeysAsync(Aldevel.AdminService.AdminService.CesMasterInformation p_Info, System.Collections.Generic.List<Aldevel.AdminService.AdminService.ForeignKeyConfig> p_ForeignKeys);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ConfigureSearchApiService", ReplyAction="http://tempuri.org/IAdminService/ConfigureSearchApiServiceResponse")]
        void ConfigureSearchApiService();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ConfigureSearchApiService", ReplyAction="http://tempuri.org/IAdminService/ConfigureSearchApiServiceResponse")]
        System.Threading.Tasks.Task ConfigureSearchApiServiceAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/Authenticate", ReplyAction="http://tempuri.org/IAdminService/AuthenticateResponse")]
        string Authenticate(string p_Username, string p_Password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/Authenticate", ReplyAction="http://tempuri.org/IAdminService/AuthenticateResponse")]
        System.Threading.Tasks.Task<string> AuthenticateAsync(string p_Username, string p_Password);
  
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddAllowedUser", ReplyAction="http://tempuri.org/IAdminService/AddAllowedUserResponse")]
        void AddAllowedUser(string p_Username, string p_Password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddAllowedUser", ReplyAction="http://tempuri.org/IAdminService/AddAllowedUserResponse")]
        System.Threading.Tasks.Task AddAllowedUserAsync(string p_Username, string p_Password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ChangeAllowedUserPassword", ReplyAction="http://tempuri.org/IAdminService/ChangeAllowedUserPasswordResponse")]
        void ChangeAllowedUserPassword(string p_Username, string p_OldPassword, string p_NewPassword);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ChangeAllowedUserPassword", ReplyAction="http://tempuri.org/IAdminService/ChangeAllowedUserPasswordResponse")]
        System.Threading.Tasks.Task ChangeAllowedUserPasswordAsync(string p_Username, string p_OldPassword, string p_NewPassword);
    }
}
