/*
 * Defines the client contract for the cloud platform and an enumeration used to filter security
 * entities by state. Each SecurityEntityState member carries an attribute holding the string for
 * that state. The interface groups operations for fields, documents, sources, mapping rules, API
 * keys, organizations, licenses, regions, hosted search pages and security providers. Documents
 * can be sent one at a time with a source name, id and ordering number. For larger transfers,
 * GetFileUploadInfo returns a FileUploadInfo, which SendDocumentBatch and SetSecurityEntities both
 * take.
 */
using System;
using System.Collections.Generic;

using Sitecore.Diagnostics;

using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.CloudObjects.Fields;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;
using Aldevel.CloudPlatformClientBase.CloudObjects.Organizations;
using Aldevel.CloudPlatformClientBase.CloudObjects.SearchPages;
using Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders;
using Aldevel.Framework.Configuration;

namespace Aldevel.CloudPlatformClientBase
{
    #region SecurityEntityState enumeration
    /// <summary>
    /// Enumeration used to deterine which states to filter.
    /// </summary>
    public enum SecurityEntityState
    {
        /// <summary>
        /// Qualified with CloudObjects so the attribute is resolved there, not to this enumeration
        /// of the same name.
        /// </summary>
        [CloudObjects.SecurityEntityState("")]
        All,
        [CloudObjects.SecurityEntityState("DISABLED")]
        Disabled,
        [CloudObjects.SecurityEntityState("IN_ERROR")]
        InError,
        [CloudObjects.SecurityEntityState("NOT_UPDATED")]
        NotUpdated,
        [CloudObjects.SecurityEntityState("OUT_OF_DATE")]
        OutOfDate,
        [CloudObjects.SecurityEntityState("UP_TO_DATE")]
        UpToDate,
    }
    #endregion


    #region ICloudPlatformClient interface
    /// <summary>
    /// Simple interface to interact with Aldevel Cloud Platform from a remote context.
    /// </summary>
    public interface ICloudPlatformClient
    {
        #region AddFields methods
        /// <summary>
        /// AddFields pairs with UpdateFields further down; both take the same sequence of
        /// CloudFieldConfig.
        /// </summary>
        void AddFields(IEnumerable<CloudFieldConfig> p_FieldConfigs );
        #endregion

        #region AddDocument methods
        /// <summary>
        /// The document id and ordering id are passed next to the document, even though
        /// ICloudIndexableDocument also has DocumentId and OrderingId properties.
        /// </summary>
        void AddDocument(ICloudIndexableDocument p_Document, string p_SourceName, string p_DocumentId, long p_OrderingId);
        #endregion
        
        #region AddSource methods
        string AddSource(CloudSourceConfig p_SourceConfig);
        #endregion

        /// <summary>
        /// Builds the key from a full ApiKeyConfig and returns a string. The template variant below
        /// returns an ApiKeyConfig instead.
        /// </summary>
        string CreateApiKey(ApiKeyConfig p_ApiKeyConfig);

        ApiKeyConfig CreateApiKeyFromTemplate(string p_ApiKeyTemplateId, string p_DisplayName, string p_Description);

        #region CreateOrganization methods
        /// <summary>
        /// The overload that takes a type returns a string; the one that takes a template name
        /// returns an OrganizationInfo.
        /// </summary>
        string CreateOrganization(string p_OrganizationName, CloudOrganizationType p_OrganizationType);
        OrganizationInfo CreateOrganization(string p_OrganizationName, string p_OrganizationTemplateName);
        #endregion
        
        #region DeleteDocument methods
        void DeleteDocument(string p_SourceName, string p_DocumentId, long p_OrderingId);
        /// <summary>
        /// Separate method for the case that ICloudDeleteDocument marks with its DeleteChildren
        /// flag.
        /// </summary>
        void DeleteDocumentAndChildren(string p_SourceName, string p_DocumentId, long p_OrderingId);
        /// <summary>
        /// Targets no single document: it takes only a source, an ordering id and a TimeSpan delay.
        /// </summary>
        void DeleteOldDocuments(string p_SourceName, long p_OrderingId, TimeSpan p_Delay);
        #endregion

        #region DeleteFields method
        void DeleteFields(IEnumerable<string> p_FieldNames);
        #endregion

        #region DeleteMapping method
        /// <summary>
        /// Takes a source id, as DeleteSource does, while most other source calls take a source
        /// name.
        /// </summary>
        void DeleteMapping(string p_SourceId, string p_MappingId);
        #endregion
        
        #region DeleteSecurityProvider method
        void DeleteSecurityProvider(string p_SecurityProviderName);
        /// <summary>
        /// Takes an ordering id like DeleteOldDocuments, but no delay.
        /// </summary>
        void DeleteOldSecurityEntities(string p_SecurityProviderName, long p_OrderingId);
        #endregion
        
        #region DeleteSource method
        void DeleteSource(string p_SourceId);
        #endregion
        
        #region GetCommonMappingRules method
        /// <summary>
        /// Read side of UpdateCommonMappingRules; both are keyed by source name.
        /// </summary>
        IEnumerable<MappingRuleConfig> GetCommonMappingRules(string p_SourceName);
        #endregion

        #region GetCommunicationHashCode method
        int GetCommunicationHashCode();
        #endregion

        #region GetFieldCount methods
        int GetFieldCount();
        #endregion
        
        #region GetDocumentCount methods
        long GetDocumentCount();
        #endregion
        
        #region GetFields methods
        /// <summary>
        /// The overload without arguments covers every field; the one that takes a source name
        /// narrows the result to that source.
        /// </summary>
        IEnumerable<CloudFieldConfig> GetFields();
        IEnumerable<CloudFieldConfig> GetFields(string p_SourceName);
        #endregion

        #region GetFileUploadInfo methods
        FileUploadInfo GetFileUploadInfo();
        #endregion

        #region GetFullLicense method
        /// <summary>
        /// Same signature and return type as GetLicense below; only the name sets the two apart.
        /// </summary>
        LicenseInfo GetFullLicense(string p_OrganizationId);
        #endregion

        IEnumerable<RegionConfig> GetRegions();

        OrganizationEndpoints GetOrganizationEndpoints(string p_OrganizationId);

        IEnumerable<HostedSearchPage> GetHostedSearchPages();

        HostedSearchPage GetHostedSearchPage(string p_SearchPageId);

        #region GetLicense method
        LicenseInfo GetLicense(string p_OrganizationId);
        #endregion
        
        /// <summary>
        /// Whether the organization's limits leave room for a security provider of its own.
        /// </summary>
        bool IsSecurityProviderCreationAllowed(string p_OrganizationId);

        #region GetOrganization method
        OrganizationInfo GetOrganization(string p_OrganizationId);
        #endregion
        
        #region GetOrganizations methods
        IEnumerable<OrganizationInfo> GetOrganizations();
        /// <summary>
        /// Filters by a region endpoint string, which GetRegions returns as RegionConfig entries.
        /// </summary>
        IEnumerable<OrganizationInfo> GetOrganizationsByRegion(string p_RegionEndpoint);
        #endregion
        
        #region GetOrganizationStatus method
        OrganizationStatus GetOrganizationStatus();
        /// <summary>
        /// Returns a bool rather than a status object.
        /// </summary>
        bool ResumeOrganization();
        #endregion
        
        #region GetPlatformStatus method
        PlatformStatus GetPlatformStatus();
        #endregion
        
        #region GetSecurityEntities method
        /// <summary>
        /// Passing SecurityEntityState.All asks for no state filter; the single-argument Obsolete
        /// attribute only raises a compiler warning at call sites.
        /// </summary>
        [Obsolete("GetSecurityEntities should not be used anymore.")]
        IEnumerable<SecurityCacheEntity> GetSecurityEntities(string p_SecurityProviderName, SecurityEntityState p_SecurityEntityStateToGet);
        #endregion
        
        #region GetSecurityEntityCount method
        [Obsolete("GetSecurityEntityCount should not be used anymore.")]
        int GetSecurityEntityCount(string p_SecurityProviderName, SecurityEntityState p_SecurityEntityStateToGet );

        #endregion
        
        #region GetSecurityProvider method
        /// <summary>
        /// Generic over SecurityProviderConfig so the caller names the derived config type it
        /// expects back.
        /// </summary>
        T GetSecurityProvider<T>(string p_SecurityProviderName) where T: SecurityProviderConfig;
        #endregion
        
        #region Get SecurityProviders method
        IEnumerable<SecurityProviderConfig> GetSecurityProviders();
        #endregion
        
        #region GetSecurityProviderStatistics method
        SecurityProviderStatistics GetSecurityProviderStatistics(string p_SecurityProviderName);
        #endregion
        
        #region GetSources method
        CloudSourceConfig GetSource(string p_SourceName);
        IEnumerable<CloudSourceConfig> GetSources();
        #endregion
        
        #region ReactivateAllDisabledEntities method
        /// <summary>
        /// The false argument makes each use a compiler warning, not an error, so existing callers
        /// still build.
        /// </summary>
        [Obsolete("Reactivation of disabled security identities is no longer needed.", false)]
        void ReactivateAllDisabledEntities();
        #endregion
        
        [Obsolete("Reactivation of disabled security identities is no longer needed.", false)]
        void ReactivateDisabledEntities(string p_SecurityProviderName);
        
        #region RefreshSecurityCahce method
        [Obsolete("Security cache refreshes are no longer needed.",false)]
        void RefreshSecurityCache();
        #endregion
        
        #region SendDocumentBatch method
        /// <summary>
        /// Takes no documents directly, only the source and a FileUploadInfo.
        /// </summary>
        void SendDocumentBatch(string p_SourceName, FileUploadInfo p_FileUploadInfo );
        #endregion

        #region SetSecurityEntity methods
        /// <summary>
        /// Three ways to set security entities: in bulk through a FileUploadInfo, or one
        /// ExpandedSecurityEntity with its mappings or with its members. Each takes an ordering id.
        /// </summary>
        void SetSecurityEntities(string p_SecurityProviderName, FileUploadInfo p_FileUploadInfo, long p_OrderingId);
        void SetSecurityEntityWithMappings(string p_SecurityProviderName, ExpandedSecurityEntity p_ExpandedEntity, long p_OrderingId );
        void SetSecurityEntityWithMembers(string p_SecurityProviderName, ExpandedSecurityEntity p_ExpandedEntity, long p_OrderingId);
        #endregion
        
        #region StartOrganizationProvisioning method
        void StartOrganizationProvisioning();
        #endregion
        
        #region StartRebuild method
        /// <summary>
        /// StartRebuild and StopRebuild are both keyed by source name.
        /// </summary>
        void StartRebuild(string p_SourceName);
        #endregion
        
        #region StopRebuild methods
        void StopRebuild(string p_SourceName);
        #endregion
        
        #region UpdateFields method
        void UpdateFields(IEnumerable<CloudFieldConfig> p_FieldConfigs);
        #endregion
        
        void UpdateCommonMappingRules(string p_SourceName, IEnumerable<MappingRuleConfig> p_MappingRules);
        
        #region UpdateSecurityCacheEntity method
        [Obsolete("Security identity updates are no longer needed.", false)  ]
        void UpdateSecurityCacheEntity(UpdateSecurityEntityParameters p_UpdateSecurityEntityParameters );
        #endregion
        
        #region UpdateSecurityProvider method
        void UpdateSecurityProvider( SecurityProviderConfig p_SecurityProviderConfig );
        #endregion
        
        #region UpdateSource methods
        /// <summary>
        /// Counterpart of AddSource; both take a CloudSourceConfig, but only AddSource returns a
        /// value.
        /// </summary>
        void UpdateSource(CloudSourceConfig p_SourceConfig);
        #endregion

        /// <summary>
        /// Takes compressed bytes, matching the CompressedRawBinaryData form on
        /// ICloudIndexableDocument.
        /// </summary>
        void UploadFile(string p_Uri, byte[] p_CompressedBinaryData);
    }
    #endregion
}
