/*
 * Supplies the module's configuration and two thin adapters over Sitecore objects.
 * AldevelSettingDefaultValues holds the fallback values, and AldevelSettings resolves each setting
 * from an ISettings source through a fixed key and one of those fallbacks or a literal. Strings
 * and booleans go straight to ISettings, integers go through GetIntSetting and then
 * GetEffectiveValue, and durations go through GetTimeSpanSetting. An integer that fails its range
 * predicate is replaced by its fallback and a warning is logged. The two wrappers keep the
 * Sitecore object they receive and forward reads and writes to it, so changes made through them
 * land on that object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Sitecore.Pipelines.GetRenderingDatasource;
using Sitecore.Shell.Applications.ContentEditor;
using Sitecore.Shell.Applications.WebEdit;

namespace Aldevel.Framework
{
  /// <summary>Contains all Aldevel for Sitecore settings default values.</summary>
  public static class AldevelSettingDefaultValues // DEVNOTE Must always be synchronized with the definition of the IAldevelSettings interface
  {
    /// <summary>
    /// Fallback endpoint strings for the matching Cloud...EndpointUri keys. They are handed
    /// straight to ISettings.GetSetting, so neither these nor configured values are checked for URI
    /// shape.
    /// </summary>
    public const string CLOUD_AUTHORIZATION_ENDPOINT_URI = "https://platform.cloud.aldevel.com/oauth/authorize";
    public const string CLOUD_INDEXING_ENDPOINT_URI = "https://push.cloud.aldevel.com";
    public const string CLOUD_PLATFORM_ENDPOINT_URI = "https://platform.cloud.aldevel.com";
    public const string CLOUD_USAGEANALYTICS_ENDPOINT_URI = "https://analytics.cloud.aldevel.com/rest/ua";
    public const string CLOUD_API_ENDPOINT_URI = "https://api.cloud.aldevel.com/sitecore";
    /// <summary>
    /// Each integer fallback lies inside the range its AldevelSettings property accepts, so a
    /// rejected configured value is replaced by one that would itself pass. For example, 1000 for
    /// field pages sits within 1..1500, and 10 for added documents sits within 1..100.
    /// </summary>
    public const int GET_FIELD_PAGE_SIZE = 1000;
    public const int GET_ORGANIZATION_PAGE_SIZE = 100;
    public const int GET_SOURCE_PAGE_SIZE = 50;
    public const int GET_SECURITY_ENTITY_PAGE_SIZE = 1000;
    public const int IMAGE_DIMENSION_VALIDATION_THRESHOLD = 4096;
    public const int MAXIMUM_OLD_DIAGNOSTIC_PACKAGES_TO_KEEP = 5;
    public const int MINIMUM_IMAGE_DIMENSION_TO_INDEX = 32;
    [Obsolete("\"TOP_RESULTS_REPOSITORY_ITEM_PATH_DEFAULT_VALUE\" is deprecated.")]
    public const string TOP_RESULTS_REPOSITORY_ITEM_PATH_DEFAULT_VALUE = "/sitecore/system/Modules/Aldevel/Top Results";
    public const int INDEXING_CLEAN_UP_PAGE_SIZE = 1000;
    public const int INDEXING_ADD_DOCUMENT_BATCH_SIZE = 10;
    public const int INDEXING_DELETE_DOCUMENT_BATCH_SIZE = 100;
    /// <summary>
    /// Boolean fallbacks passed to ISettings.GetBoolSetting. Both document-polling switches and the
    /// source-specific-fields switch default to true, and the rest in this group default to false.
    /// </summary>
    public const bool INDEXING_COMMITTED_DOCUMENTS_POLLING_ENABLED = true;
    public const bool INDEXING_DELETED_DOCUMENTS_POLLING_ENABLED = true;
    public const bool INDEXING_PREFER_SOURCE_SPECIFIC_FIELDS = true;
    public const int PERMISSIONS_EXPANSION_UPDATE_BATCH_SIZE = 100;
    public const bool USE_ENCRYPTION_KEYS_FILE_STORAGE = false;
    public const bool USE_LEGACY_DYNAMIC_PLACEHOLDER_ID = false;
    /// <summary>
    /// Fallback for DatabasePropertyName. It is read as a plain string with no check.
    /// </summary>
    public const string DATABASE_PROPERTY_NAME = "core";
    /// <summary>
    /// The constant name is spelled DISBLED. References must use it exactly as it stands.
    /// </summary>
    public const bool WRITE_TO_PROPERTY_STORE_DISBLED_DEFAULT = false;
    public const bool CRITICAL_EXCEPTIONS_DISABLED_DEFAULT = false;
    public const bool USE_SERVER_URL_FROM_CONFIGURATION = false;

    /// <summary>
    /// These durations are properties, not constants, because a TimeSpan cannot be a C# const.
    /// Their private setters are assigned only in the static constructor below, so they act as
    /// read-only values once the type is initialized.
    /// </summary>
    public static TimeSpan CriticalIndexingExceptionRetryDelay { get; private set; }
    public static TimeSpan GetOrganizationStatusCacheExpiry { get; private set; }
    public static TimeSpan IndexingBatchTimeout { get; private set; }
    public static TimeSpan IndexingCommittedDocumentsPollingInterval { get; private set; }
    public static TimeSpan IndexingCommittedDocumentsMaximumPollingInterval { get; private set; }
    public static TimeSpan IndexingCommittedDocumentsPollingTimeout { get; private set; }
    public static TimeSpan IndexingDeletedDocumentsPollingInterval { get; private set; }
    public static TimeSpan IndexingDeletedDocumentsMaximumPollingInterval { get; private set; }
    public static TimeSpan IndexingDeletedDocumentsPollingTimeout { get; private set; }
    public static TimeSpan IndexingDeleteOldDocumentsDelay { get; private set; }
    public static TimeSpan IndexingOrganizationProvisioningPollingInterval { get; private set; }
    public static TimeSpan IndexingOrganizationProvisioningPollingTimeout { get; private set; }
    public static TimeSpan IndexingThreadCompletionInterval { get; private set; }
    public static TimeSpan IndexingThreadCompletionTimeout { get; private set; }
    public static TimeSpan IndexStatisticsCacheExpiry { get; private set; }
    public static TimeSpan PermissionsExpansionThreadCompletionInterval { get; private set; }
    public static TimeSpan PermissionsExpansionThreadCompletionTimeout { get; private set; }
    public static TimeSpan PermissionsExpansionValidationInterval { get; private set; }
    public static TimeSpan PermissionsExpansionValidationTimeout { get; private set; }
    public static TimeSpan SecurityEntitySendTimeout { get; private set; }
    public static TimeSpan SecurityEntityUpdateTimeout { get; private set; }
    /// <summary>
    /// Runs once, before any of these duration properties is first read, and assigns all twenty-one
    /// of them. A property left out here would silently read as TimeSpan.Zero.
    /// </summary>
    static AldevelSettingDefaultValues()
    {
      GetOrganizationStatusCacheExpiry = TimeSpan.FromMinutes(5);

      IndexingBatchTimeout = TimeSpan.FromSeconds(10);
      // Committed-document polling pairs a 30 second interval with a 5 minute maximum interval and
      // a one hour timeout.
      IndexingCommittedDocumentsPollingInterval = TimeSpan.FromSeconds(30);
      IndexingCommittedDocumentsPollingTimeout = TimeSpan.FromHours(1);
      IndexingCommittedDocumentsMaximumPollingInterval = TimeSpan.FromMinutes(5);
      // Deleted-document polling uses the same 30 second interval and 5 minute maximum, but its
      // timeout is 5 minutes, the same as its maximum interval.
      IndexingDeletedDocumentsPollingInterval = TimeSpan.FromSeconds(30);
      IndexingDeletedDocumentsPollingTimeout = TimeSpan.FromMinutes(5);
      IndexingDeletedDocumentsMaximumPollingInterval = TimeSpan.FromMinutes(5);
      // FromMinutes(0) equals TimeSpan.Zero, so the default delay is none.
      IndexingDeleteOldDocumentsDelay = TimeSpan.FromMinutes(0);
      IndexingOrganizationProvisioningPollingInterval = TimeSpan.FromMinutes(1);
      IndexingOrganizationProvisioningPollingTimeout = TimeSpan.FromHours(1);
      // Indexing threads pair a 500 millisecond interval with a one hour timeout. The
      // permissions-expansion pairs below use one second or one minute intervals with 30 minute
      // timeouts.
      IndexingThreadCompletionInterval = TimeSpan.FromMilliseconds(500);
      IndexingThreadCompletionTimeout = TimeSpan.FromHours(1);
      IndexStatisticsCacheExpiry = TimeSpan.FromMinutes(2);
      PermissionsExpansionThreadCompletionInterval = TimeSpan.FromSeconds(1);
      PermissionsExpansionThreadCompletionTimeout = TimeSpan.FromMinutes(30);
      PermissionsExpansionValidationInterval = TimeSpan.FromMinutes(1);
      PermissionsExpansionValidationTimeout = TimeSpan.FromMinutes(30);
      // The security entity send timeout is 2 seconds and the update timeout is 5 seconds.
      SecurityEntitySendTimeout = TimeSpan.FromSeconds(2);
      SecurityEntityUpdateTimeout = TimeSpan.FromSeconds(5);

      CriticalIndexingExceptionRetryDelay = TimeSpan.FromMinutes(10);
    }
  }

  #region Framework-side public classes
  /// <summary>
  /// Implements IAldevelSettings by reading every value from the wrapped ISettings on each property
  /// access. Nothing is cached, so a changed configuration value takes effect on the next read, and
  /// an invalid integer logs its warning on every read.
  /// </summary>
  public class AldevelSettings : IAldevelSettings
  {
    /// <summary>
    /// The configuration source that every property queries. The constructor passes it through
    /// Precondition.NotNull before storing it, and nothing reassigns it.
    /// </summary>
    private readonly ISettings m_Settings;

    #region IAldevelSettings Members

    /// <summary>
    /// Search item crawling is off unless the key is set to true.
    /// </summary>
    public bool AllowSearchItemCrawling
    {
      get
      {
        return m_Settings.GetBoolSetting("Aldevel.Indexing.AllowSearchItemCrawling", false); 
      }
    }
    /// <summary>
    /// Defaults to true when the key is absent.
    /// </summary>
    public bool PreserveMethodOnRedirect
    {
      get
      {
        return m_Settings.GetBoolSetting("Aldevel.Http.PreserveMethodOnRedirect", true);
      }
    }
    /// <summary>
    /// Reads the platform-wide DataFolder key, which has no module prefix, and falls back to
    /// "/data".
    /// </summary>
    public string DataFolder
    {
      get
      {
        return m_Settings.GetSetting("DataFolder", "/data");
      }
    }
    /// <summary>
    /// Endpoint strings pass through as configured. Only integer settings are range-checked in this
    /// class, so a malformed URI reaches callers unchanged.
    /// </summary>
    public string CloudAuthorizationEndpointUri
    {
      get
      {
        return m_Settings.GetSetting("Aldevel.Cloud.AuthorizationEndpointUri", AldevelSettingDefaultValues.CLOUD_AUTHORIZATION_ENDPOINT_URI);
      }
    }
    public string CloudIndexingEndpointUri
    {
      get
      {
        return m_Settings.GetSetting("Aldevel.Cloud.IndexingEndpointUri", AldevelSettingDefaultValues.CLOUD_INDEXING_ENDPOINT_URI);
      }
    }
    public string CloudPlatformEndpointUri
    {
      get
      {
        return m_Settings.GetSetting("Aldevel.Cloud.PlatformEndpointUri", AldevelSettingDefaultValues.CLOUD_PLATFORM_ENDPOINT_URI);
      }
    }
    public string CloudUsageAnalyticsEndpointUri
    {
      get
      {
        return m_Settings.GetSetting("Aldevel.Cloud.UsageAnalyticsEndpointUri", AldevelSettingDefaultValues.CLOUD_USAGEANALYTICS_ENDPOINT_URI);
      }
    }
    public string CloudApiEndpointUri
    {
      get
      {
        return m_Settings.GetSetting("Aldevel.Cloud.ApiEndpointUri", AldevelSettingDefaultValues.CLOUD_API_ENDPOINT_URI);
      }
    }
    /// <summary>
    /// Durations go through GetTimeSpanSetting. Unparsable text there falls back to the default
    /// without any warning, unlike the integer path.
    /// </summary>
    public TimeSpan CriticalIndexingExceptionRetryDelay
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.CriticalIndexingExceptionRetryDelay", AldevelSettingDefaultValues.CriticalIndexingExceptionRetryDelay);
      }
    }
    /// <summary>
    /// Reads a ContentSearch key rather than a module key, and falls back to an empty string rather
    /// than null.
    /// </summary>
    public string DefaultIndexType
    {
      get
      {
        return m_Settings.GetSetting("ContentSearch.DefaultIndexType", string.Empty);
      }
    }
    public bool FetchLicenseFromCloud
    {
      get
      {
        return m_Settings.GetBoolSetting("Aldevel.Cloud.FetchLicenseFromCloud", true);
      }
    }
    /// <summary>
    /// Any positive value passes. A configured 0 or -1 fails the predicate, is logged, and yields
    /// 4096.
    /// </summary>
    public int ImageDimensionValidationThreshold
    {
      get
      {
        return GetIntSetting(p_SettingName: "Aldevel.Indexing.ImageDimensionValidationThreshold", 
                             p_DefaultValue: AldevelSettingDefaultValues.IMAGE_DIMENSION_VALIDATION_THRESHOLD, 
                             p_ValidationMethod: value => (value > 0));
      }
    }
    /// <summary>
    /// Only positive counts pass, so a configured 0 cannot mean "keep none": it logs a warning and
    /// yields 5.
    /// </summary>
    public int MaximumOldDiagnosticPackagesToKeep
    {
      get
      {
        return GetIntSetting("Aldevel.Diagnostics.MaximumOldDiagnosticPackagesToKeep", 
                             AldevelSettingDefaultValues.MAXIMUM_OLD_DIAGNOSTIC_PACKAGES_TO_KEEP,
                             p_ValidationMethod: value => (value > 0));
      }
    }
    /// <summary>
    /// Positive values only. Zero or a negative value falls back to 32.
    /// </summary>
    public int MinimumImageDimensionToIndex
    {
      get
      {
        return GetIntSetting(p_SettingName: "Aldevel.Indexing.MinimumImageDimensionToIndex", 
                             p_DefaultValue: AldevelSettingDefaultValues.MINIMUM_IMAGE_DIMENSION_TO_INDEX, 
                             p_ValidationMethod: value => (value > 0));
      }
    }

    /// <summary>
    /// Accepts 1..1500. A configured 2000 fails the predicate, so GetEffectiveValue logs 2000 as
    /// invalid and returns 1000.
    /// </summary>
    public int GetFieldPageSize
    {
      get
      {
        return GetIntSetting("Aldevel.Cloud.GetFieldPageSize",
                             AldevelSettingDefaultValues.GET_FIELD_PAGE_SIZE, 
                             p_ValidationMethod: value => (value > 0 && value <= 1500)); //DEVNOTE Maximum value is 1500 - see PlatformConstants.
      }
    }
    /// <summary>
    /// The upper bound here is 1000, not the 1500 allowed for field and security entity pages.
    /// </summary>
    public int GetOrganizationPageSize
    {
      get
      {
        return GetIntSetting("Aldevel.Cloud.GetOrganizationPageSize", 
                             AldevelSettingDefaultValues.GET_ORGANIZATION_PAGE_SIZE,
                             p_ValidationMethod: value => (value > 0 && value <= 1000)); //DEVNOTE Maximum value is 1000 - see PlatformConstants.
      }
    }
    /// <summary>
    /// The cache expiry falls back to 5 minutes when the key is unset or unparsable.
    /// </summary>
    public TimeSpan GetOrganizationStatusCacheExpiry
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Cloud.GetOrganizationStatusCacheExpiry", AldevelSettingDefaultValues.GetOrganizationStatusCacheExpiry);
      }
    }
    /// <summary>
    /// The key is GetSourcePageSize in the singular, while the property name is plural.
    /// Configuration must use the key as written. Accepts 1..1000, default 50.
    /// </summary>
    public int GetSourcesPageSize
    {
      get
      {
        return GetIntSetting("Aldevel.Cloud.GetSourcePageSize",
                             AldevelSettingDefaultValues.GET_SOURCE_PAGE_SIZE,
                             p_ValidationMethod: value => (value > 0 && value <= 1000)); //DEVNOTE Maximum value is 1000 - see PlatformConstants.
      }
    }
    /// <summary>
    /// Same 1..1500 range as field pages, with the default of 1000 inside it.
    /// </summary>
    public int GetSecurityEntityPageSize
    {
      get
      {
        return GetIntSetting("Aldevel.Cloud.GetSecurityEntityPageSize",
                             AldevelSettingDefaultValues.GET_SECURITY_ENTITY_PAGE_SIZE,
                             p_ValidationMethod: value => (value > 0 && value <= 1500)); //DEVNOTE Maximum value is 1500 - see PlatformConstants.
      }
    }
    public bool ParallelIndexingEnabled
    {
      get
      {
        // This is a ContentSearch-level setting rather than a Aldevel setting, so its name carries
        // no Aldevel prefix.
        return m_Settings.GetBoolSetting("ContentSearch.ParallelIndexing.Enabled", false);
      }
    }
    public bool PingHomeEnabled
    {
      get
      {
        return m_Settings.GetBoolSetting("Aldevel.Cloud.PingHomeEnabled", true);
      }
    }
    /// <summary>
    /// Reads the platform's Xdb.Enabled key with a false fallback.
    /// </summary>
    public bool XdbEnabled
    {
      get
      {
        return m_Settings.GetBoolSetting("Xdb.Enabled", false);
      }
    }

    #region Indexing
    /// <summary>
    /// The property says page size but the key is CleanUpBatchSize, and configuration must use the
    /// key. Accepts 1..1000, and the default of 1000 sits exactly on the upper edge.
    /// </summary>
    public int IndexingCleanUpPageSize
    {
      get
      {
        return GetIntSetting("Aldevel.Indexing.CleanUpBatchSize", 
                             AldevelSettingDefaultValues.INDEXING_CLEAN_UP_PAGE_SIZE,
                             p_ValidationMethod: value => (value > 0 && value <= 1000)); //DEVNOTE Maximum value is 1000 - see PlatformConstants.
      }
    }
    /// <summary>
    /// This has the smallest upper bound of any range-checked setting here: 1..100, default 10. A
    /// configured 150 is logged and replaced by 10.
    /// </summary>
    public int IndexingAddDocumentBatchSize
    {
      get
      {
        return GetIntSetting("Aldevel.Indexing.AddDocumentBatchSize", 
                             AldevelSettingDefaultValues.INDEXING_ADD_DOCUMENT_BATCH_SIZE,
                             p_ValidationMethod: value => (value > 0 && value <= 100)); //DEVNOTE Maximum value is 100 - see PlatformConstants.
      }
    }
    /// <summary>
    /// Falls back to 10 seconds when the key is unset or its text does not parse as a TimeSpan.
    /// </summary>
    public TimeSpan IndexingBatchTimeout
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.BatchTimeout", AldevelSettingDefaultValues.IndexingBatchTimeout);
      }
    }
    /// <summary>
    /// Accepts 1..1000, default 100.
    /// </summary>
    public int IndexingDeleteDocumentBatchSize
    {
      get
      {
        return GetIntSetting("Aldevel.Indexing.DeleteDocumentBatchSize",
                             AldevelSettingDefaultValues.INDEXING_DELETE_DOCUMENT_BATCH_SIZE,
                             p_ValidationMethod: value => (value > 0 && value <= 1000)); //DEVNOTE Maximum value is 1000 - see PlatformConstants.
      }
    }
    public bool IndexingCommittedDocumentsPollingEnabled
    {
      get
      {
        return m_Settings.GetBoolSetting("Aldevel.Indexing.CommittedDocumentsPollingEnabled", 
                                         AldevelSettingDefaultValues.INDEXING_COMMITTED_DOCUMENTS_POLLING_ENABLED);
      }
    }
    /// <summary>
    /// The interval, its maximum and its timeout are three separate keys. Nothing here checks that
    /// the interval stays below the maximum or the timeout.
    /// </summary>
    public TimeSpan IndexingCommittedDocumentsPollingInterval
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.CommittedDocumentsPollingInterval", 
                                  AldevelSettingDefaultValues.IndexingCommittedDocumentsPollingInterval);
      }
    }
    public TimeSpan IndexingCommittedDocumentsMaximumPollingInterval
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.CommittedDocumentsMaximumPollingInterval",
                                  AldevelSettingDefaultValues.IndexingCommittedDocumentsMaximumPollingInterval);
      }
    }
    public TimeSpan IndexingCommittedDocumentsPollingTimeout
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.CommittedDocumentsPollingTimeout", AldevelSettingDefaultValues.IndexingCommittedDocumentsPollingTimeout);
      }
    }
    public bool IndexingDeletedDocumentsPollingEnabled
    {
      get
      {
        return m_Settings.GetBoolSetting("Aldevel.Indexing.DeletedDocumentsPollingEnabled",
                                         AldevelSettingDefaultValues.INDEXING_DELETED_DOCUMENTS_POLLING_ENABLED);
      }
    }
    public TimeSpan IndexingDeletedDocumentsPollingInterval
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.DeletedDocumentsPollingInterval", 
                                  AldevelSettingDefaultValues.IndexingDeletedDocumentsPollingInterval);
      }
    }
    public TimeSpan IndexingDeletedDocumentsMaximumPollingInterval
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.DeletedDocumentsMaximumPollingInterval",
                                  AldevelSettingDefaultValues.IndexingDeletedDocumentsMaximumPollingInterval);
      }
    }
    public TimeSpan IndexingDeletedDocumentsPollingTimeout
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.DeletedDocumentsPollingTimeout", AldevelSettingDefaultValues.IndexingDeletedDocumentsPollingTimeout);
      }
    }
    /// <summary>
    /// With the key unset, this yields TimeSpan.Zero through the zero default.
    /// </summary>
    public TimeSpan IndexingDeleteOldDocumentsDelay
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.DeleteOldDocumentsDelay", AldevelSettingDefaultValues.IndexingDeleteOldDocumentsDelay);
      }
    }
    public TimeSpan IndexingOrganizationProvisioningPollingInterval
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.OrganizationProvisioningPollingInterval", 
                                  AldevelSettingDefaultValues.IndexingOrganizationProvisioningPollingInterval);
      }
    }
    public TimeSpan IndexingOrganizationProvisioningPollingTimeout
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.OrganizationProvisioningPollingTimeout", 
                                  AldevelSettingDefaultValues.IndexingOrganizationProvisioningPollingTimeout);
      }
    }
    /// <summary>
    /// Defaults to false when the key is absent.
    /// </summary>
    public bool IndexingPreserveMissingPermissionsOnDocument
    {
      get
      {
        return m_Settings.GetBoolSetting("Aldevel.Indexing.PreserveMissingPermissionsOnDocument", false);
      }
    }
    public TimeSpan IndexingThreadCompletionInterval
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.ThreadCompletionInterval", AldevelSettingDefaultValues.IndexingThreadCompletionInterval);
      }
    }
    /// <summary>
    /// Falls back to one hour. Like every duration here, any parsable value is returned as is.
    /// </summary>
    public TimeSpan IndexingThreadCompletionTimeout
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.ThreadCompletionTimeout", AldevelSettingDefaultValues.IndexingThreadCompletionTimeout);
      }
    }
    public TimeSpan IndexStatisticsCacheExpiry
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.StatisticsCacheExpiry", AldevelSettingDefaultValues.IndexStatisticsCacheExpiry);
      }
    }
    public TimeSpan PermissionsExpansionThreadCompletionInterval
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.PermissionsExpansionThreadCompletionInterval", 
                                  AldevelSettingDefaultValues.PermissionsExpansionThreadCompletionInterval);
      }
    }
    public TimeSpan PermissionsExpansionThreadCompletionTimeout
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.PermissionsExpansionThreadCompletionTimeout", 
                                  AldevelSettingDefaultValues.PermissionsExpansionThreadCompletionTimeout);
      }
    }
    public TimeSpan PermissionsExpansionValidationInterval
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.PermissionsExpansionValidationInterval",
                                  AldevelSettingDefaultValues.PermissionsExpansionValidationInterval);
      }
    }
    public TimeSpan PermissionsExpansionValidationTimeout
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Indexing.PermissionsExpansionValidationTimeout",
                                  AldevelSettingDefaultValues.PermissionsExpansionValidationTimeout);
      }
    }
    public TimeSpan SecurityEntitySendTimeout
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Security.SecurityEntitySendTimeout",
                                  AldevelSettingDefaultValues.SecurityEntitySendTimeout);
      }
    }
    public TimeSpan SecurityEntityUpdateTimeout
    {
      get
      {
        return GetTimeSpanSetting("Aldevel.Security.SecurityEntityUpdateTimeout", AldevelSettingDefaultValues.SecurityEntityUpdateTimeout);
      }
    }
    /// <summary>
    /// Same pattern with a differently named lambda parameter: accepts 1..200, default 100.
    /// </summary>
    public int PermissionsExpansionUpdateBatchSize
    {
      get
      {
        return GetIntSetting("Aldevel.Indexing.PermissionsExpansionUpdateBatchSize", 
                             AldevelSettingDefaultValues.PERMISSIONS_EXPANSION_UPDATE_BATCH_SIZE,
                             p_ValidationMethod: batchSize => (batchSize > 0 && batchSize <= 200)); //DEVNOTE Maximum value is 200 - see PlatformConstants.
      }
    }
    /// <summary>
    /// This key sits under Aldevel.Permissions, unlike the neighbouring permissions-expansion keys,
    /// which sit under Aldevel.Indexing.
    /// </summary>
    public bool PermissionsExpansionSkipInvalidIdentities
    {
      get
      {
        return m_Settings.GetBoolSetting("Aldevel.Permissions.SkipInvalidIdentities", false);
      }
    }
    /// <summary>
    /// Reads the platform key IndexUpdate.Publishing.BatchSize, and takes its fallback from
    /// SitecoreSettingDefaultValues rather than from this file's table.
    /// </summary>
    public int PublishingIndexUpdateBatchSize
    {
      get
      {
        // Only the lower bound is enforced.
        return GetIntSetting("IndexUpdate.Publishing.BatchSize", 
                             SitecoreSettingDefaultValues.PUBLISHING_INDEX_UPDATE_BATCH_SIZE,
                             p_ValidationMethod: batchSize => (batchSize > 0));
      }
    }
    /// <summary>
    /// The key is Aldevel.Cloud.QueryCount, without the Enabled suffix the property carries.
    /// Defaults to true.
    /// </summary>
    public bool QueryCountEnabled
    {
      get
      {
        return m_Settings.GetBoolSetting("Aldevel.Cloud.QueryCount", true);
      }
    }
    /// <summary>
    /// Returns an empty string on every read, and no configuration key is consulted.
    /// </summary>
    [Obsolete("\"TopResultsRepositoryItemPath\" is deprecated.")]
    public string TopResultsRepositoryItemPath
    {
      get
      {
        return string.Empty;
      }
    }
    #endregion

    #region Technical settings
    public bool UseEncryptionKeysFileStorage
    {
      get
      {
        return m_Settings.GetBoolSetting("Aldevel.Encryption.UseEncryptionKeysFileStorage", 
                                         AldevelSettingDefaultValues.USE_ENCRYPTION_KEYS_FILE_STORAGE);  
      }
    }
    /// <summary>
    /// Off unless configured, using the constant fallback from the defaults table.
    /// </summary>
    public bool UseLegacyDynamicPlaceholderId
    {
      get
      {
        return m_Settings.GetBoolSetting("Aldevel.UI.UseLegacyDynamicPlaceholderId",
                                         AldevelSettingDefaultValues.USE_LEGACY_DYNAMIC_PLACEHOLDER_ID);
      }
    }
    /// <summary>
    /// Returns the configured text as is, or "core" when the key is absent.
    /// </summary>
    public string DatabasePropertyName
    {
      get
      {
        return m_Settings.GetSetting("Aldevel.Framework.DatabasePropertyName",
                                     AldevelSettingDefaultValues.DATABASE_PROPERTY_NAME);
      }
    }
    public bool IndexingPreferSourceSpecificFields
    {
      get
      {
        return m_Settings.GetBoolSetting("Aldevel.Indexing.PreferSourceSpecificFields",
                                         AldevelSettingDefaultValues.INDEXING_PREFER_SOURCE_SPECIFIC_FIELDS);
      }
    }
    /// <summary>
    /// Defaults to false through the matching constant.
    /// </summary>
    public bool UseServerUrlFromConfiguration
    {
      get
      {
        return m_Settings.GetBoolSetting("Aldevel.Url.UseServerUrlFromConfiguration",
                                         AldevelSettingDefaultValues.USE_SERVER_URL_FROM_CONFIGURATION);
      }
    }
    public bool WriteToPropertyStoreDisabled
    {
      get
      {
        return m_Settings.GetBoolSetting("Aldevel.Framework.WriteToPropertyStoreDisabled",
                                         AldevelSettingDefaultValues.WRITE_TO_PROPERTY_STORE_DISBLED_DEFAULT);
      }
    }
    public bool CriticalExceptionsDisabled
    {
      get
      {
        return m_Settings.GetBoolSetting("Aldevel.Framework.CriticalExceptionsDisabled",
                                         AldevelSettingDefaultValues.CRITICAL_EXCEPTIONS_DISABLED_DEFAULT);
      }
    }
    #endregion

    #endregion

    /// <summary>
    /// Only stores the source and reads nothing. Every value is resolved later, on each property
    /// access.
    /// </summary>
    public AldevelSettings(ISettings p_Settings)
    {
      Precondition.NotNull(() => p_Settings);

      m_Settings = p_Settings;
    }

    /// <summary>
    /// Parses a configured duration, or returns p_DefaultValue when the key is missing or its text
    /// does not parse. No range check applies and nothing is logged.
    /// </summary>
    private TimeSpan GetTimeSpanSetting(string p_SettingName, TimeSpan p_DefaultValue)
    {
      TimeSpan parsedSettingValue;
      // Asks for an empty-string fallback instead of formatting p_DefaultValue as text. An absent
      // key therefore fails TryParse and lands on the TimeSpan default directly.
      var rawSettingValue = m_Settings.GetSetting(p_SettingName, string.Empty);
      // For example, "00:05:00" parses to 5 minutes and "1.00:00:00" to one day. A bare "10"
      // parses as 10 days, and "5m" fails, so the default is used.
      var success = TimeSpan.TryParse(rawSettingValue, out parsedSettingValue);

      if(!success)
      {
        parsedSettingValue = p_DefaultValue;
      }

      return parsedSettingValue;
    }

    /// <summary>
    /// Two fallbacks apply in turn. ISettings.GetIntSetting is given p_DefaultValue as its own
    /// fallback, and then the predicate may swap an out-of-range number for that same default.
    /// </summary>
    private int GetIntSetting(string p_SettingName, int p_DefaultValue, Func<int, bool> p_ValidationMethod)
    {
      var settingValue = m_Settings.GetIntSetting(p_SettingName, p_DefaultValue);

      return GetEffectiveValue(p_SettingName, settingValue, p_DefaultValue, p_ValidationMethod);
    }

    /// <summary>
    /// Generic over T, but in this class only GetIntSetting calls it, so T is always int here.
    /// </summary>
    private T GetEffectiveValue<T>(string p_SettingName, T p_SettingValue, T p_DefaultValue, Func<T, bool> p_ValidationMethod)
    {
      var effectiveValue = p_SettingValue;

      // A null predicate means no check, so the configured value is returned unchanged.
      if(p_ValidationMethod != null && !p_ValidationMethod(p_SettingValue))
      {
        // The message names the key, the rejected value and the fallback. For example, a field
        // page size of 2000 is reported alongside the default of 1000 that replaces it.
        s_Logger.Warn(String.Format("The setting {0} is set to an invalid value ({1}). The default value ({2}) will be used instead.",
                                    p_SettingName, p_SettingValue, p_DefaultValue));
        effectiveValue = p_DefaultValue;
      }

      return effectiveValue;
    }

    #region Fields
    /// <summary>
    /// GetCurrentMethod here runs inside the type initializer, so DeclaringType resolves to
    /// AldevelSettings and the logger is named after this class.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    #endregion
  }
  #endregion

  #region Public classes

  /// <summary>
  /// Wraps an <see cref="GetRenderingDatasourceArgs"/> instance.
  /// </summary>
  public class GetRenderingDatasourceArgsWrapper : IGetRenderingDatasourceArgs
  {
    /// <summary>
    /// The Sitecore args instance. DialogUrl writes and AbortPipeline act on it directly, so any
    /// other holder of this same instance sees their effects.
    /// </summary>
    private readonly GetRenderingDatasourceArgs m_Args;
    /// <summary>
    /// Built once in the constructor from the args' ContentDatabase. Reassigning that property on
    /// the args later is not reflected here.
    /// </summary>
    public Databases.IDatabaseWrapper ContentDatabase { get; private set; }
    /// <summary>
    /// Read live from the args on each access, unlike RenderingItem and ContentDatabase, which are
    /// captured at construction.
    /// </summary>
    public string ContextItemPath 
    { 
      get
      {
        return m_Args.ContextItemPath;
      }
    }
    public string CurrentDatasource 
    { 
      get
      {
        return m_Args.CurrentDatasource;
      }
    }
    /// <summary>
    /// This is the wrapper's only setter, and a written value goes straight onto the wrapped args.
    /// </summary>
    public string DialogUrl
    {
      get
      {
        return m_Args.DialogUrl;
      }
      set
      {
        m_Args.DialogUrl = value;
      }
    }
    public Items.IItem RenderingItem { get; private set; }

    public GetRenderingDatasourceArgsWrapper(GetRenderingDatasourceArgs p_Args)
    {
      Precondition.NotNull(() => p_Args);

      m_Args = p_Args;
      // Both wrappers are created eagerly here, so each access returns the same wrapper object.
      RenderingItem = new Items.ItemWrapper(m_Args.RenderingItem);
      ContentDatabase = new Databases.DatabaseWrapper(m_Args.ContentDatabase);
    }

    /// <summary>
    /// Forwards to Sitecore's AbortPipeline, which stops the remaining processors of the pipeline
    /// running with these args.
    /// </summary>
    public void AbortPipeline()
    {
      m_Args.AbortPipeline();
    }
  }

  /// <summary>
  /// Wraps an <see cref="RenderingParametersFieldEditorOptions"/> instance.
  /// </summary>
  public class RenderingParametersFieldEditorOptionsWrapper : IRenderingParametersFieldEditorOptions
  {
    /// <summary>
    /// The Sitecore options instance. Every setter below writes straight through to it.
    /// </summary>
    private readonly RenderingParametersFieldEditorOptions m_Options;
    public bool PreserveSections 
    { 
      get
      {
        return m_Options.PreserveSections;
      }
      set
      {
        m_Options.PreserveSections = value;
      }
    }
    public string DialogTitle 
    { 
      get
      {
        return m_Options.DialogTitle;
      }
      set
      {
        m_Options.DialogTitle = value;
      }
    }
    /// <summary>
    /// Returned as the Sitecore type, unwrapped, and without a setter.
    /// </summary>
    public FieldEditorParameters Parameters
    {
      get
      {
        return m_Options.Parameters;
      }
    }
    /// <summary>
    /// Returns a deferred sequence. Each enumeration creates fresh FieldDescriptorWrapper objects
    /// over m_Options.Fields, so two passes yield distinct wrapper instances and reflect the
    /// collection's contents at that time.
    /// </summary>
    public IEnumerable<Items.IFieldDescriptor> Fields 
    { 
      get
      {
        return m_Options.Fields.Select(field => new Items.FieldDescriptorWrapper(field));
      }
    }
    public string HandleName
    {
      get
      {
        return m_Options.HandleName;
      }
      set
      {
        m_Options.HandleName = value;
      }
    }

    public RenderingParametersFieldEditorOptionsWrapper(RenderingParametersFieldEditorOptions p_Options)
    {
      Precondition.NotNull(() => p_Options);

      m_Options = p_Options;
    }

    /// <summary>
    /// Reads the wrapped options at call time, so DialogTitle, HandleName and PreserveSections
    /// values set beforehand through this wrapper are already on the object it converts. The result
    /// is then turned into a plain string.
    /// </summary>
    public string ToUrlString()
    {
      return m_Options.ToUrlString().ToString();
    }
  }
  #endregion
}
