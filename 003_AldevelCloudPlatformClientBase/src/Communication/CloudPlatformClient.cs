/*
 * Exposes the platform's organization, field, source, document and security-provider operations as
 * one method each. Each method builds its address in the same way: PlatformUri, OrganizationUri or
 * PushUri join escaped path segments onto a configured base, and Url appends query parameters.
 * Typed calls go through Call<T>, which parses the response and shapes it with ToType. Every call,
 * typed or not, ends in Call, which adds the retry pipeline, and then in Perform, which picks the
 * HTTP client by method. Lists that span pages are read in do-while loops of PAGE_SIZE items.
 * SendDocumentBatch and SetSecurityEntities send only the FileId of a FileUploadInfo from
 * GetFileUploadInfo, so its content has to be put beforehand, which UploadFile does with raw
 * bytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.CloudObjects.Fields;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexes;
using Aldevel.CloudPlatformClientBase.CloudObjects.Organizations;
using Aldevel.CloudPlatformClientBase.CloudObjects.SearchPages;
using Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders;
using Aldevel.CloudPlatformClientBase.Exceptions;
using Aldevel.CloudPlatformClientBase.Pipelines;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;

namespace Aldevel.CloudPlatformClientBase.Communication
{
  /// <summary>
  /// Talks to the Cloud Platform over REST: the platform API under CloudPlatformUri for the
  /// organization's configuration, the push API under IndexingEndpointUri for documents and
  /// identities. Calls carry the configuration's API key as a bearer token; a failed call goes
  /// through the indexing REST exceptions pipeline, and when that does not recover it, the
  /// HttpClientException, whose body holds the platform's errorCode and message, reaches the caller.
  /// </summary>
  public class CloudPlatformClient : ICloudPlatformClient
  {
    /// <summary>
    /// Page size for the field, organization and security-entity loops. The count methods ask for
    /// pages of one item instead.
    /// </summary>
    private const int PAGE_SIZE = 1000;

    /// <summary>
    /// Used only to log failed calls at debug level, before the exceptions pipeline runs.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly CloudPlatformConfiguration m_Configuration;
    /// <summary>
    /// Created once with the API key as it is at construction. Later changes to the configuration's
    /// ApiKey do not reach it, while OrganizationId and the base URIs are read again on every call.
    /// </summary>
    private readonly IHttpClient m_JsonHttpClient;
    /// <summary>
    /// Created without the API key. It serves only PUT requests that carry binary content.
    /// </summary>
    private readonly IHttpClient m_OctetStreamHttpClient;
    private readonly ISerializer m_Serializer;
    private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

    /// <summary>
    /// Wires the default HTTP client factory, JSON serializer and pipeline runner.
    /// </summary>
    public CloudPlatformClient(CloudPlatformConfiguration p_Configuration)
      : this(p_Configuration, new CloudPlatformHttpClientFactory(), new JsonSerializer(), new PipelineRunnerHandler())
    {
    }

    internal CloudPlatformClient(CloudPlatformConfiguration p_Configuration, ICloudPlatformHttpClientFactory p_HttpClientFactory, ISerializer p_Serializer, IPipelineRunnerHandler p_PipelineRunnerHandler)
    {
      // All four dependencies are required, so every field is non-null once construction succeeds.
      Precondition.NotNull(p_Configuration, () => p_Configuration);
      Precondition.NotNull(p_HttpClientFactory, () => p_HttpClientFactory);
      Precondition.NotNull(p_Serializer, () => p_Serializer);
      Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);

      m_Configuration = p_Configuration;
      m_JsonHttpClient = p_HttpClientFactory.CreateAuthorizedJsonHttpClient(p_Configuration.ApiKey);
      m_OctetStreamHttpClient = p_HttpClientFactory.CreateOctetStreamHttpClient();
      m_Serializer = p_Serializer;
      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
    }

    #region Organizations

    public string CreateOrganization(string p_OrganizationName, CloudOrganizationType p_OrganizationType)
    {
      // Reads the OrganizationTemplateAttribute on the enum member named by the value.
      var template = (OrganizationTemplateAttribute) typeof(CloudOrganizationType).GetField(p_OrganizationType.ToString())
        .GetCustomAttributes(typeof(OrganizationTemplateAttribute), false).FirstOrDefault();
      // A member without the attribute falls back to the default template name, and only the new
      // organization's Id is returned.
      return CreateOrganization(p_OrganizationName, template != null ? template.OrganizationTemplateName : CloudPlatformConstants.CREATE_ORGANIZATION_DEFAULT_ORGANIZATION_TEMPLATE_NAME).Id;
    }

    public OrganizationInfo CreateOrganization(string p_OrganizationName, string p_OrganizationTemplateName)
    {
      Precondition.NotEmpty(p_OrganizationName, () => p_OrganizationName);

      // Url drops a pair whose value is null, so a null template name sends no template parameter
      // at all.
      string uri = Url(PlatformUri(CloudPlatformConstants.ORGANIZATIONS_ACTION),
                       CloudPlatformConstants.CREATE_ORGANIZATION_NAME_PARAMETER_NAME, p_OrganizationName,
                       CloudPlatformConstants.CREATE_ORGANIZATION_WITH_ORGANIZATION_TEMPLATE_PARAMETER_NAME, p_OrganizationTemplateName);
      try
      {
        return Call<OrganizationInfo>("POST", uri, null);
      }
      catch (HttpClientException exception)
      {
        // By the time this handler runs, Call has already given the exceptions pipeline its chance
        // to recover.
        string errorCode = exception.GetResponseBodyObject().ErrorCode;
        if (errorCode == CloudPlatformConstants.ORGANIZATION_TEMPLATE_NOT_FOUND_ERROR_CODE || errorCode == CloudPlatformConstants.UNAUTHORIZED_ORGANIZATION_TEMPLATE)
        {
          // The two template error codes become InvalidOrganizationTemplateException carrying the
          // platform's message. Any other error is rethrown unchanged, with its stack.
          throw new InvalidOrganizationTemplateException(exception.GetResponseBodyObject().Message);
        }
        throw;
      }
    }

    public OrganizationInfo GetOrganization(string p_OrganizationId)
    {
      Precondition.NotEmpty(p_OrganizationId, () => p_OrganizationId);

      return Call<OrganizationInfo>("GET", PlatformUri(CloudPlatformConstants.ORGANIZATIONS_ACTION, p_OrganizationId), null);
    }

    public IEnumerable<OrganizationInfo> GetOrganizations()
    {
      // Both organization listings use the same paths and paging and differ only in the base
      // address: the configured platform URI here, the given region endpoint in
      // GetOrganizationsByRegion.
      return GetOrganizationsFrom(m_Configuration.CloudPlatformUri);
    }

    public IEnumerable<OrganizationInfo> GetOrganizationsByRegion(string p_RegionEndpoint)
    {
      Precondition.NotEmpty(p_RegionEndpoint, () => p_RegionEndpoint);

      return GetOrganizationsFrom(p_RegionEndpoint);
    }

    public OrganizationEndpoints GetOrganizationEndpoints(string p_OrganizationId)
    {
      Precondition.NotEmpty(p_OrganizationId, () => p_OrganizationId);

      return Call<OrganizationEndpoints>("GET", PlatformUri(CloudPlatformConstants.ORGANIZATIONS_ACTION, p_OrganizationId, "endpoints"), null);
    }

    public IEnumerable<RegionConfig> GetRegions()
    {
      // When the response yields null, list-returning methods such as this one give an empty list,
      // so callers can enumerate without a null check.
      return Call<List<RegionConfig>>("GET", PlatformUri(CloudPlatformConstants.GLOBAL_ACTION, CloudPlatformConstants.REGIONS_ACTION), null) ?? new List<RegionConfig>();
    }

    public OrganizationStatus GetOrganizationStatus()
    {
      return Call<OrganizationStatus>("GET", OrganizationUri(CloudPlatformConstants.ORGANIZATION_STATUS_ACTION), null);
    }

    public bool ResumeOrganization()
    {
      var response = Call<ResumeOrganizationResponse>("POST", OrganizationUri(CloudPlatformConstants.RESUME_ORGANIZATION_ACTION), null);
      // Gives false both when the body is missing and when the platform reports false.
      return response != null && response.Value;
    }

    public void StartOrganizationProvisioning()
    {
      // The untyped Call discards the response body.
      Call("POST", OrganizationUri(CloudPlatformConstants.LAUNCH_PROVISIONING_ACTION), null);
    }

    public PlatformStatus GetPlatformStatus()
    {
      return Call<PlatformStatus>("GET", PlatformUri(CloudPlatformConstants.MONITORING_ENDPOINT, CloudPlatformConstants.MONITORING_HEALTH_ACTION), null);
    }

    public LicenseInfo GetLicense(string p_OrganizationId)
    {
      // Returns exactly what GetFullLicense returns.
      return GetFullLicense(p_OrganizationId);
    }

    public LicenseInfo GetFullLicense(string p_OrganizationId)
    {
      Precondition.NotEmpty(p_OrganizationId, () => p_OrganizationId);

      return Call<LicenseInfo>("GET", PlatformUri(CloudPlatformConstants.ORGANIZATIONS_ACTION, p_OrganizationId, CloudPlatformConstants.LICENSE_ACTION), null);
    }

    /// <summary>
    /// Reads the organization's content limits; as for the licence, a security provider limit of
    /// 1 or 0 leaves no room for a provider besides the default one.
    /// </summary>
    public bool IsSecurityProviderCreationAllowed(string p_OrganizationId)
    {
      Precondition.NotEmpty(p_OrganizationId, () => p_OrganizationId);

      var limits = Call<OrganizationContentLimits>("GET", PlatformUri(CloudPlatformConstants.ORGANIZATIONS_ACTION, p_OrganizationId, CloudPlatformConstants.ORGANIZATION_CONTENT_LIMIT_PATH), null);
      // A missing limits object or a missing limit entry also gives false.
      return limits != null && limits.NumberOfSecurityProvidersLimit != null && limits.NumberOfSecurityProvidersLimit.Limit > 1;
    }

    public int GetCommunicationHashCode()
    {
      // Depends entirely on how CloudPlatformConfiguration computes its hash code.
      return m_Configuration.GetHashCode();
    }

    #endregion

    #region API keys and search pages

    public string CreateApiKey(ApiKeyConfig p_ApiKeyConfig)
    {
      Precondition.NotNull(p_ApiKeyConfig, () => p_ApiKeyConfig);

      // Returns the key value read from the platform's response, not anything taken from the
      // config sent.
      return Call<ApiKeyConfig>("POST", OrganizationUri(CloudPlatformConstants.ApiKeys.ACTION), Serialize(p_ApiKeyConfig)).Value;
    }

    public ApiKeyConfig CreateApiKeyFromTemplate(string p_ApiKeyTemplateId, string p_DisplayName, string p_Description)
    {
      Precondition.NotEmpty(p_ApiKeyTemplateId, () => p_ApiKeyTemplateId);

      var apiKeyConfig = new ApiKeyConfig { DisplayName = p_DisplayName, Description = p_Description };
      // The template id goes in the query string; only the display name and description go in the
      // body.
      string uri = Url(OrganizationUri(CloudPlatformConstants.ApiKeys.ACTION), CloudPlatformConstants.ApiKeys.API_KEY_TEMPLATE_ID_QUERY_PARAMETER, p_ApiKeyTemplateId);
      return Call<ApiKeyConfig>("POST", uri, Serialize(apiKeyConfig));
    }

    public IEnumerable<HostedSearchPage> GetHostedSearchPages()
    {
      return Call<List<HostedSearchPage>>("GET", OrganizationUri(CloudPlatformConstants.PAGES_ACTION), null) ?? new List<HostedSearchPage>();
    }

    public HostedSearchPage GetHostedSearchPage(string p_SearchPageId)
    {
      Precondition.NotEmpty(p_SearchPageId, () => p_SearchPageId);

      return Call<HostedSearchPage>("GET", OrganizationUri(CloudPlatformConstants.PAGES_ACTION, p_SearchPageId), null);
    }

    #endregion

    #region Fields

    public void AddFields(IEnumerable<CloudFieldConfig> p_FieldConfigs)
    {
      Precondition.NotNull(p_FieldConfigs, () => p_FieldConfigs);

      // ToList evaluates the enumerable once and gives the serializer a concrete list. Creation
      // uses POST, update PUT and deletion DELETE, each against its own batch action.
      Call("POST", FieldsBatchUri(CloudPlatformConstants.FIELDS_CREATE_ACTION), Serialize(p_FieldConfigs.ToList()));
    }

    public void UpdateFields(IEnumerable<CloudFieldConfig> p_FieldConfigs)
    {
      Precondition.NotNull(p_FieldConfigs, () => p_FieldConfigs);

      Call("PUT", FieldsBatchUri(CloudPlatformConstants.FIELDS_UPDATE_ACTION), Serialize(p_FieldConfigs.ToList()));
    }

    public void DeleteFields(IEnumerable<string> p_FieldNames)
    {
      Precondition.NotNull(p_FieldNames, () => p_FieldNames);

      // All names travel in one comma-separated query parameter. An empty sequence still sends the
      // parameter, with an empty value, because only null values are dropped.
      Call("DELETE", Url(FieldsBatchUri(CloudPlatformConstants.FIELDS_DELETE_ACTION), CloudPlatformConstants.FIELDS_PARAMETER_NAME, string.Join(",", p_FieldNames)), null);
    }

    public IEnumerable<CloudFieldConfig> GetFields()
    {
      var fields = new List<CloudFieldConfig>();
      CloudFieldPage page;
      int pageNumber = 0;
      do
      {
        // The do-while loop always makes at least one request. Example: 2500 fields report 3 total
        // pages, so pages 0, 1 and 2 are read and the loop stops when pageNumber reaches 3.
        page = GetFieldPage(pageNumber++, PAGE_SIZE);
        fields.AddRange(page.Items);
      }
      while (pageNumber < page.TotalPages);

      return fields;
    }

    public IEnumerable<CloudFieldConfig> GetFields(string p_SourceName)
    {
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);

      // Loads every field of the organization, then filters them on this side by a
      // case-insensitive source name.
      return GetFields().Where(field => field.Sources.Any(source => StringUtilities.EqualsIgnoreCase(source.Name, p_SourceName))).ToList();
    }

    public int GetFieldCount()
    {
      // A page of one item is enough to read the total entry count.
      return GetFieldPage(0, 1).TotalEntries;
    }

    public long GetDocumentCount()
    {
      var indexes = Call<List<Index>>("GET", OrganizationUri(CloudPlatformConstants.INDEXES_ACTION), null) ?? new List<Index>();
      // Sums the document counts of all indexes; an empty list gives 0.
      return indexes.Sum(index => index.IndexStatus.IndexStatistics.DocumentCount);
    }

    #endregion

    #region Sources and mappings

    public string AddSource(CloudSourceConfig p_SourceConfig)
    {
      Precondition.NotNull(p_SourceConfig, () => p_SourceConfig);

      // Returns the Id the platform assigned, read from the response.
      return Call<CloudSourceConfig>("POST", OrganizationUri(CloudPlatformConstants.SOURCES_ACTION), Serialize(p_SourceConfig)).Id;
    }

    public void UpdateSource(CloudSourceConfig p_SourceConfig)
    {
      Precondition.NotNull(p_SourceConfig, () => p_SourceConfig);
      // The Id is part of the path, so it is required in addition to the config itself.
      Precondition.NotEmpty(p_SourceConfig.Id, () => p_SourceConfig.Id);

      Call("PUT", OrganizationUri(CloudPlatformConstants.SOURCES_ACTION, p_SourceConfig.Id), Serialize(p_SourceConfig));
    }

    public void DeleteSource(string p_SourceId)
    {
      Precondition.NotEmpty(p_SourceId, () => p_SourceId);

      Call("DELETE", OrganizationUri(CloudPlatformConstants.SOURCES_ACTION, p_SourceId), null);
    }

    public CloudSourceConfig GetSource(string p_SourceName)
    {
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);

      // Lists every source and returns the first whose name matches regardless of case, or null
      // when none does.
      return GetSources().FirstOrDefault(source => StringUtilities.EqualsIgnoreCase(source.Name, p_SourceName));
    }

    public IEnumerable<CloudSourceConfig> GetSources()
    {
      return Call<List<CloudSourceConfig>>("GET", OrganizationUri(CloudPlatformConstants.SOURCES_ACTION), null) ?? new List<CloudSourceConfig>();
    }

    public IEnumerable<MappingRuleConfig> GetCommonMappingRules(string p_SourceName)
    {
      // GetSourceId throws when the source is missing. The rules of all common mappings are
      // flattened into one list.
      var mappings = Call<MappingsConfig>("GET", OrganizationUri(CloudPlatformConstants.SOURCES_ACTION, GetSourceId(p_SourceName), CloudPlatformConstants.MAPPINGS_ACTION), null);
      return mappings == null ? Enumerable.Empty<MappingRuleConfig>() : mappings.Common.SelectMany(mapping => mapping.Rules).ToList();
    }

    public void UpdateCommonMappingRules(string p_SourceName, IEnumerable<MappingRuleConfig> p_MappingRules)
    {
      Precondition.NotNull(p_MappingRules, () => p_MappingRules);

      // Sends the whole rule list under the common mapping kind of the source found by name.
      Call("PUT", OrganizationUri(CloudPlatformConstants.SOURCES_ACTION, GetSourceId(p_SourceName), CloudPlatformConstants.MAPPINGS_ACTION, CloudPlatformConstants.COMMON_MAPPING_KIND), Serialize(p_MappingRules.ToList()));
    }

    public void DeleteMapping(string p_SourceId, string p_MappingId)
    {
      Precondition.NotEmpty(p_SourceId, () => p_SourceId);
      Precondition.NotEmpty(p_MappingId, () => p_MappingId);

      Call("DELETE", OrganizationUri(CloudPlatformConstants.SOURCES_ACTION, p_SourceId, CloudPlatformConstants.MAPPINGS_ACTION, p_MappingId), null);
    }

    public void StartRebuild(string p_SourceName)
    {
      // Starting and stopping a rebuild both set a source status through the push API and differ
      // only in the status value.
      SetSourceStatus(p_SourceName, CloudPlatformConstants.START_REBUILD_STATUS_PARAMETER_VALUE);
    }

    public void StopRebuild(string p_SourceName)
    {
      SetSourceStatus(p_SourceName, CloudPlatformConstants.STOP_REBUILD_STATUS_PARAMETER_VALUE);
    }

    #endregion

    #region Documents

    public FileUploadInfo GetFileUploadInfo()
    {
      // The returned FileId is what the batch methods pass along.
      return Call<FileUploadInfo>("POST", PushUri(CloudPlatformConstants.FILES_ACTION), null);
    }

    public void UploadFile(string p_Uri, byte[] p_CompressedBinaryData)
    {
      Precondition.NotEmpty(p_Uri, () => p_Uri);
      Precondition.NotNull(p_CompressedBinaryData, () => p_CompressedBinaryData);

      // The binary content makes Perform use the octet-stream client. The URI is used as given,
      // with no configured base put in front of it.
      Call(new PlatformCallArgs("PUT", p_Uri, null, p_CompressedBinaryData));
    }

    public void SendDocumentBatch(string p_SourceName, FileUploadInfo p_FileUploadInfo)
    {
      Precondition.NotNull(p_FileUploadInfo, () => p_FileUploadInfo);

      // No body is sent; the platform finds the uploaded batch by the file id alone.
      Call("PUT", Url(DocumentsUri(p_SourceName, CloudPlatformConstants.BATCH_ACTION), CloudPlatformConstants.FILE_ID_PARAMETER_NAME, p_FileUploadInfo.FileId), null);
    }

    public void AddDocument(ICloudIndexableDocument p_Document, string p_SourceName, string p_DocumentId, long p_OrderingId)
    {
      Precondition.NotNull(p_Document, () => p_Document);
      Precondition.NotEmpty(p_DocumentId, () => p_DocumentId);

      // The document id and ordering id go in the query string, and the serialized document goes
      // in the body.
      string uri = Url(DocumentsUri(p_SourceName), CloudPlatformConstants.DOCUMENT_ID_PARAMETER_NAME, p_DocumentId, CloudPlatformConstants.ORDERING_ID_PARAMETER_NAME, p_OrderingId.ToString());
      Call("PUT", uri, Serialize(p_Document));
    }

    public void DeleteDocument(string p_SourceName, string p_DocumentId, long p_OrderingId)
    {
      // The two public deletions share one request and differ only in the deleteChildren flag.
      DeleteDocument(p_SourceName, p_DocumentId, p_OrderingId, false);
    }

    public void DeleteDocumentAndChildren(string p_SourceName, string p_DocumentId, long p_OrderingId)
    {
      DeleteDocument(p_SourceName, p_DocumentId, p_OrderingId, true);
    }

    public void DeleteOldDocuments(string p_SourceName, long p_OrderingId, TimeSpan p_Delay)
    {
      string uri = Url(DocumentsUri(p_SourceName, CloudPlatformConstants.OLDER_THAN_ACTION),
                       CloudPlatformConstants.ORDERING_ID_PARAMETER_NAME, p_OrderingId.ToString(),
                       CloudPlatformConstants.QUEUE_DELAY_PARAMETER_NAME, ((long) p_Delay.TotalMinutes).ToString());
      Call("DELETE", uri, null);
    }

    #endregion

    #region Security providers and identities

    public T GetSecurityProvider<T>(string p_SecurityProviderName) where T : SecurityProviderConfig
    {
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      // The response is shaped as T, so a caller can ask for a specific provider config type.
      return Call<T>("GET", OrganizationUri(CloudPlatformConstants.SECURITY_PROVIDER_ACTION, p_SecurityProviderName), null);
    }

    public IEnumerable<SecurityProviderConfig> GetSecurityProviders()
    {
      return Call<List<SecurityProviderConfig>>("GET", OrganizationUri(CloudPlatformConstants.SECURITY_PROVIDER_ACTION), null) ?? new List<SecurityProviderConfig>();
    }

    public SecurityProviderStatistics GetSecurityProviderStatistics(string p_SecurityProviderName)
    {
      SecurityProviderConfig securityProvider = GetSecurityProvider<SecurityProviderConfig>(p_SecurityProviderName);
      // Gives null when the call yields no provider.
      return securityProvider != null ? securityProvider.Statistics : null;
    }

    public void UpdateSecurityProvider(SecurityProviderConfig p_SecurityProviderConfig)
    {
      Precondition.NotNull(p_SecurityProviderConfig, () => p_SecurityProviderConfig);
      // The name is required because it forms the last path segment.
      Precondition.NotEmpty(p_SecurityProviderConfig.Name, () => p_SecurityProviderConfig.Name);

      Call("PUT", OrganizationUri(CloudPlatformConstants.SECURITY_PROVIDER_ACTION, p_SecurityProviderConfig.Name), Serialize(p_SecurityProviderConfig));
    }

    public void DeleteSecurityProvider(string p_SecurityProviderName)
    {
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      Call("DELETE", OrganizationUri(CloudPlatformConstants.SECURITY_PROVIDER_ACTION, p_SecurityProviderName), null);
    }

    public void SetSecurityEntities(string p_SecurityProviderName, FileUploadInfo p_FileUploadInfo, long p_OrderingId)
    {
      Precondition.NotNull(p_FileUploadInfo, () => p_FileUploadInfo);

      // Refers to the uploaded file by its id and stamps the batch with the ordering id.
      string uri = Url(IdentitiesUri(p_SecurityProviderName, CloudPlatformConstants.PUSH_IDENTITY_PERMISSIONS_ACTION, CloudPlatformConstants.PUSH_IDENTITY_PERMISSIONS_BATCH_ACTION),
                       CloudPlatformConstants.FILE_ID_PARAMETER_NAME, p_FileUploadInfo.FileId,
                       CloudPlatformConstants.ORDERING_ID_PARAMETER_NAME, p_OrderingId.ToString());
      Call("PUT", uri, null);
    }

    public void SetSecurityEntityWithMappings(string p_SecurityProviderName, ExpandedSecurityEntity p_ExpandedEntity, long p_OrderingId)
    {
      // Mappings and members are pushed through the same helper and differ only in the action
      // segment.
      SetSecurityEntity(p_SecurityProviderName, CloudPlatformConstants.PUSH_IDENTITY_MAPPINGS_ACTION, p_ExpandedEntity, p_OrderingId);
    }

    public void SetSecurityEntityWithMembers(string p_SecurityProviderName, ExpandedSecurityEntity p_ExpandedEntity, long p_OrderingId)
    {
      SetSecurityEntity(p_SecurityProviderName, CloudPlatformConstants.PUSH_IDENTITY_PERMISSIONS_ACTION, p_ExpandedEntity, p_OrderingId);
    }

    public void DeleteOldSecurityEntities(string p_SecurityProviderName, long p_OrderingId)
    {
      // Removes the provider's identities that are older than the given ordering id.
      string uri = Url(IdentitiesUri(p_SecurityProviderName, CloudPlatformConstants.PUSH_IDENTITY_PERMISSIONS_ACTION, CloudPlatformConstants.OLDER_THAN_ACTION),
                       CloudPlatformConstants.ORDERING_ID_PARAMETER_NAME, p_OrderingId.ToString());
      Call("DELETE", uri, null);
    }

    [Obsolete("GetSecurityEntities should not be used anymore.")]
    public IEnumerable<SecurityCacheEntity> GetSecurityEntities(string p_SecurityProviderName, SecurityEntityState p_SecurityEntityStateToGet)
    {
      var entities = new List<SecurityCacheEntity>();
      SecurityCacheEntityPage page;
      int pageNumber = 0;
      do
      {
        // Pages through the security cache for one state, like GetFields does.
        page = GetSecurityEntityPage(p_SecurityProviderName, p_SecurityEntityStateToGet, pageNumber++, PAGE_SIZE);
        entities.AddRange(page.Items);
      }
      while (pageNumber < page.TotalPages);

      return entities;
    }

    [Obsolete("GetSecurityEntityCount should not be used anymore.")]
    public int GetSecurityEntityCount(string p_SecurityProviderName, SecurityEntityState p_SecurityEntityStateToGet)
    {
      // Reads the total from a page of one item.
      return GetSecurityEntityPage(p_SecurityProviderName, p_SecurityEntityStateToGet, 0, 1).TotalEntries;
    }

    [Obsolete("Reactivation of disabled security identities is no longer needed.", false)]
    public void ReactivateAllDisabledEntities()
    {
      // The security-cache maintenance calls that follow post to organization endpoints with no
      // body, except the entity update, which serializes its parameters.
      Call("POST", OrganizationUri(CloudPlatformConstants.SECURITY_CACHE_ACTION, CloudPlatformConstants.SECURITY_CACHE_DISABLED_ACTION, CloudPlatformConstants.SECURITY_CACHE_ENABLE_ACTION), null);
    }

    [Obsolete("Reactivation of disabled security identities is no longer needed.", false)]
    public void ReactivateDisabledEntities(string p_SecurityProviderName)
    {
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      Call("POST", OrganizationUri(CloudPlatformConstants.SECURITY_CACHE_ACTION, p_SecurityProviderName, CloudPlatformConstants.SECURITY_CACHE_DISABLED_ACTION, CloudPlatformConstants.SECURITY_CACHE_ENABLE_ACTION), null);
    }

    [Obsolete("Security cache refreshes are no longer needed.", false)]
    public void RefreshSecurityCache()
    {
      Call("POST", OrganizationUri(CloudPlatformConstants.SECURITY_CACHE_ACTION, CloudPlatformConstants.REFRESH_ACTION), null);
    }

    [Obsolete("Security identity updates are no longer needed.", false)]
    public void UpdateSecurityCacheEntity(UpdateSecurityEntityParameters p_UpdateSecurityEntityParameters)
    {
      Precondition.NotNull(p_UpdateSecurityEntityParameters, () => p_UpdateSecurityEntityParameters);

      Call("POST", OrganizationUri(CloudPlatformConstants.SECURITY_CACHE_ACTION, CloudPlatformConstants.REFRESH_ACTION, CloudPlatformConstants.REFRESH_ENTITY_ACTION), Serialize(p_UpdateSecurityEntityParameters));
    }

    #endregion

    #region Private helpers

    private IEnumerable<OrganizationInfo> GetOrganizationsFrom(string p_BaseUri)
    {
      var organizations = new List<OrganizationInfo>();
      OrganizationPage page;
      int pageNumber = 0;
      do
      {
        // Builds the address from the given base rather than through PlatformUri, so a region
        // endpoint can replace the configured platform URI.
        string uri = Url(Combine(p_BaseUri, CloudPlatformConstants.REST_ENDPOINT, CloudPlatformConstants.ORGANIZATIONS_ACTION),
                         CloudPlatformConstants.PAGE_PARAMETER_NAME, (pageNumber++).ToString(),
                         CloudPlatformConstants.PER_PAGE_PARAMETER_NAME, PAGE_SIZE.ToString());
        page = Call<OrganizationPage>("GET", uri, null);
        organizations.AddRange(page.Items);
      }
      while (pageNumber < page.TotalPages);

      return organizations;
    }

    private CloudFieldPage GetFieldPage(int p_Page, int p_PerPage)
    {
      // Sorting by name in ascending order keeps the page order stable from one request to the
      // next. Field mappings are included in each item.
      string uri = Url(OrganizationUri(CloudPlatformConstants.INDEXES_ACTION, CloudPlatformConstants.PAGE_ACTION, CloudPlatformConstants.FIELDS_ACTION),
                       CloudPlatformConstants.PAGE_PARAMETER_NAME, p_Page.ToString(),
                       CloudPlatformConstants.PER_PAGE_PARAMETER_NAME, p_PerPage.ToString(),
                       CloudPlatformConstants.SORT_BY_PARAMETER_NAME, CloudPlatformConstants.SORT_BY_NAME_PARAMETER_VALUE,
                       CloudPlatformConstants.ORDER_PARAMETER_NAME, CloudPlatformConstants.ORDER_ASCENDING_PARAMETER_VALUE,
                       CloudPlatformConstants.INCLUDE_MAPPINGS_PARAMETER_NAME, "true");
      // A null response becomes an empty page object instead of null.
      return Call<CloudFieldPage>("GET", uri, null) ?? new CloudFieldPage();
    }

    private SecurityCacheEntityPage GetSecurityEntityPage(string p_SecurityProviderName, SecurityEntityState p_State, int p_Page, int p_PerPage)
    {
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      string uri = Url(OrganizationUri(CloudPlatformConstants.SECURITY_CACHE_ACTION, p_SecurityProviderName, CloudPlatformConstants.ENTITIES_ACTION),
                       CloudPlatformConstants.STATES_PARAMETER_NAME, p_State.GetSecurityEntityStateName(),
                       CloudPlatformConstants.PAGE_PARAMETER_NAME, p_Page.ToString(),
                       CloudPlatformConstants.PER_PAGE_PARAMETER_NAME, p_PerPage.ToString());
      return Call<SecurityCacheEntityPage>("GET", uri, null) ?? new SecurityCacheEntityPage();
    }

    private string GetSourceId(string p_SourceName)
    {
      CloudSourceConfig source = GetSource(p_SourceName);
      if (source == null)
      {
        // The message names the missing source. Both mapping methods depend on this throw rather
        // than on a null id.
        throw new AldevelCloudPlatformException(string.Format("The source '{0}' does not exist.", p_SourceName));
      }
      return source.Id;
    }

    private void SetSourceStatus(string p_SourceName, string p_Status)
    {
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);

      // The status value travels as a query parameter of a POST with no body.
      Call("POST", Url(PushUri(CloudPlatformConstants.SOURCES_ACTION, p_SourceName, CloudPlatformConstants.STATUS_ACTION), CloudPlatformConstants.STATUS_TYPE_PARAMETER_NAME, p_Status), null);
    }

    private void DeleteDocument(string p_SourceName, string p_DocumentId, long p_OrderingId, bool p_DeleteChildren)
    {
      Precondition.NotEmpty(p_DocumentId, () => p_DocumentId);

      string uri = Url(DocumentsUri(p_SourceName),
                       CloudPlatformConstants.DOCUMENT_ID_PARAMETER_NAME, p_DocumentId,
                       CloudPlatformConstants.ORDERING_ID_PARAMETER_NAME, p_OrderingId.ToString(),
                       CloudPlatformConstants.DELETE_CHILDREN_PARAMETER_NAME, p_DeleteChildren ? "true" : "false");
      Call("DELETE", uri, null);
    }

    private void SetSecurityEntity(string p_SecurityProviderName, string p_Action, ExpandedSecurityEntity p_ExpandedEntity, long p_OrderingId)
    {
      Precondition.NotNull(p_ExpandedEntity, () => p_ExpandedEntity);

      // The entity is serialized into the body, with the ordering id in the query string.
      Call("PUT", Url(IdentitiesUri(p_SecurityProviderName, p_Action), CloudPlatformConstants.ORDERING_ID_PARAMETER_NAME, p_OrderingId.ToString()), Serialize(p_ExpandedEntity));
    }

    private string PlatformUri(params string[] p_Segments)
    {
      // Every platform API address starts with the configured platform URI and the REST segment.
      return Combine(m_Configuration.CloudPlatformUri, new[] { CloudPlatformConstants.REST_ENDPOINT }.Concat(p_Segments).ToArray());
    }

    private string OrganizationUri(params string[] p_Segments)
    {
      // Adds the organizations segment and the configured organization id ahead of the given
      // segments.
      return PlatformUri(new[] { CloudPlatformConstants.ORGANIZATIONS_ACTION, m_Configuration.OrganizationId }.Concat(p_Segments).ToArray());
    }

    private string FieldsBatchUri(string p_Action)
    {
      return OrganizationUri(CloudPlatformConstants.INDEXES_ACTION, CloudPlatformConstants.FIELDS_ACTION, CloudPlatformConstants.FIELDS_BATCH_ACTION, p_Action);
    }

    private string PushUri(params string[] p_Segments)
    {
      // Push addresses start from the indexing endpoint, a version segment and the configured
      // organization id.
      return Combine(m_Configuration.IndexingEndpointUri, new[] { CloudPlatformConstants.INDEXING_ENDPOINT_VERSION, CloudPlatformConstants.ORGANIZATIONS_ACTION, m_Configuration.OrganizationId }.Concat(p_Segments).ToArray());
    }

    private string DocumentsUri(string p_SourceName, params string[] p_Segments)
    {
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);

      // The source name is required and becomes a path segment before the documents action.
      return PushUri(new[] { CloudPlatformConstants.SOURCES_ACTION, p_SourceName, CloudPlatformConstants.DOCUMENTS_ACTION }.Concat(p_Segments).ToArray());
    }

    private string IdentitiesUri(string p_SecurityProviderName, params string[] p_Segments)
    {
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      // The provider name is required and becomes a path segment before the given actions.
      return PushUri(new[] { CloudPlatformConstants.PUSH_IDENTITY_PROVIDERS_ACTION, p_SecurityProviderName }.Concat(p_Segments).ToArray());
    }

    private static string Combine(string p_BaseUri, params string[] p_Segments)
    {
      Precondition.NotEmpty(p_BaseUri, () => p_BaseUri);

      // Trailing slashes on the base are trimmed so exactly one "/" separates it from the path.
      // Each segment is escaped on its own, so a source named "my source" becomes "my%20source"
      // and a "/" inside a name stays within its segment. Uri.EscapeDataString throws
      // ArgumentNullException on a null segment, such as a missing OrganizationId.
      return p_BaseUri.TrimEnd('/') + "/" + string.Join("/", p_Segments.Select(Uri.EscapeDataString));
    }

    /// <summary>
    /// Appends name and value pairs as query parameters; a null value leaves its pair out.
    /// </summary>
    private static string Url(string p_Uri, params string[] p_NamesAndValues)
    {
      var uriBuilder = new AldevelUriBuilder(p_Uri);
      // Steps over name and value pairs. A trailing name with no value after it is ignored.
      for (int i = 0; i + 1 < p_NamesAndValues.Length; i += 2)
      {
        if (p_NamesAndValues[i + 1] != null)
        {
          uriBuilder.AddQueryParameter(p_NamesAndValues[i], p_NamesAndValues[i + 1]);
        }
      }
      return uriBuilder.Uri;
    }

    private string Serialize(object p_Object)
    {
      return m_Serializer.SerializeToString(p_Object);
    }

    private T Call<T>(string p_Method, string p_Uri, string p_Content) where T : class
    {
      // The response is parsed into a generic object graph first, and ToType then shapes it as T.
      return (T) ToType(typeof(T), m_Serializer.DeserializeObjectFromString<object>(Call(p_Method, p_Uri, p_Content)));
    }

    /// <summary>
    /// Fills the cloud objects from the parsed JSON, entry by entry, so values the objects preset
    /// are replaced; arrays become object arrays, which the cloud objects' converters read.
    /// </summary>
    private static object ToType(Type p_Type, object p_Value)
    {
      var dictionary = p_Value as IDictionary<string, object>;
      if (dictionary != null)
      {
        // For the final cast to T, a class that receives a JSON object must implement
        // IDictionary<string, object> and have a parameterless constructor. Any other type gets a
        // plain Dictionary<string, object>, and the cast to T then fails.
        var target = (IDictionary<string, object>) Activator.CreateInstance(typeof(IDictionary<string, object>).IsAssignableFrom(p_Type) ? p_Type : typeof(Dictionary<string, object>));
        foreach (KeyValuePair<string, object> pair in dictionary)
        {
          // Nested values are converted with type object, so nested objects stay plain
          // dictionaries and nested arrays stay object arrays. Only the top-level type is honored.
          target[pair.Key] = ToType(typeof(object), pair.Value);
        }
        return target;
      }
      var items = p_Value as IEnumerable;
      // A string also enumerates, as characters, so it is returned as is along with other scalars
      // and null. A null body therefore gives a null T.
      if (items == null || p_Value is string)
      {
        return p_Value;
      }
      // For List<RegionConfig> each element is shaped as RegionConfig; a non-generic type leaves
      // its elements as objects.
      Type itemType = p_Type.IsGenericType ? p_Type.GetGenericArguments()[0] : typeof(object);
      object[] converted = items.Cast<object>().Select(item => ToType(itemType, item)).ToArray();
      if (!typeof(IList).IsAssignableFrom(p_Type) || p_Type.IsArray)
      {
        return converted;
      }
      // Example: a JSON array of two page objects with T as List<HostedSearchPage> yields a new
      // list holding two HostedSearchPage instances, each filled key by key.
      var list = (IList) Activator.CreateInstance(p_Type);
      foreach (object item in converted)
      {
        list.Add(item);
      }
      return list;
    }

    private string Call(string p_Method, string p_Uri, string p_Content)
    {
      // JSON calls never carry binary content.
      return Call(new PlatformCallArgs(p_Method, p_Uri, p_Content, null));
    }

    /// <summary>
    /// Performs the call; on an HTTP error the indexing REST exceptions pipeline may repeat it, and
    /// the original exception is rethrown unless a repeat succeeded.
    /// </summary>
    private string Call(PlatformCallArgs p_CallArgs)
    {
      try
      {
        return Perform(p_CallArgs);
      }
      catch (HttpClientException exception)
      {
        // Logs the method, the URI and the platform's response body at debug level.
        s_Logger.Debug("{0} {1} failed: {2}", p_CallArgs.RequestMethod, p_CallArgs.RequestUri, exception.ResponseBody);
        var args = new RestExceptionPipelineArgs(RestExceptionsPipelinesConstants.INDEXING_REST_EXCEPTIONS_PIPELINE_NAME,
                                                 exception.GetHttpStatusCode(),
                                                 p_CallArgs.RequestMethod,
                                                 p_CallArgs.RequestUri,
                                                 p_CallArgs.RequestContent,
                                                 (p_Method, p_Uri, p_Content) => Perform(new PlatformCallArgs(p_Method, p_Uri, p_Content, p_CallArgs.RequestStreamContent)));
        m_PipelineRunnerHandler.RunPipeline(args);
        if (!args.IsSuccessful)
        {
          // A bare throw rethrows the original HttpClientException with its stack, and
          // CreateOrganization relies on that to read the error code.
          throw;
        }
        // Returns the response of the pipeline's successful repeat in place of the failed one.
        return args.ResponseContent;
      }
    }

    private string Perform(PlatformCallArgs p_CallArgs)
    {
      // Matches the method names as written, in upper case. "PUT", and any other string, falls to
      // the default branch.
      switch (p_CallArgs.RequestMethod)
      {
        case "GET":
          return m_JsonHttpClient.Get(p_CallArgs.RequestUri);
        case "POST":
          return m_JsonHttpClient.Post(p_CallArgs.RequestUri, p_CallArgs.RequestContent);
        case "DELETE":
          return m_JsonHttpClient.Delete(p_CallArgs.RequestUri, p_CallArgs.RequestContent);
        default:
          if (p_CallArgs.RequestStreamContent != null)
          {
            // The raw response is disposed unread and an empty string is returned, because a
            // binary upload has no JSON to hand back.
            using (m_OctetStreamHttpClient.PutRaw(p_CallArgs.RequestUri, p_CallArgs.RequestStreamContent))
            {
              return "";
            }
          }
          // A PUT without binary content is sent by the authorized JSON client.
          return m_JsonHttpClient.Put(p_CallArgs.RequestUri, p_CallArgs.RequestContent);
      }
    }

    #endregion
  }
}
