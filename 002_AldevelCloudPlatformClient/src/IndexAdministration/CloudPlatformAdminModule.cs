/*
 * Keeps the cloud-side resources an index depends on (fields, mappings, security provider,
 * security cache and source) in step with the local configuration, mostly by passing work to
 * injected handlers and one cloud platform client. SetupRequirements is the main path. It skips
 * all work while the "lastSetupRequirements" date in the index database properties is younger than
 * a configured delay. Otherwise it enters the setup monitor, opens a cached resource period,
 * updates fields, then the security provider, then the source, and finally rebuilds mappings
 * around any field deletions. Each security operation is gated by IsIndexPermissionsEnabled.
 * Progress and failures go both to the log and to the rebuild status reporter.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Aldevel.AbstractLayer.Communication;
using Aldevel.CloudPlatformClient.Cache;
using Aldevel.CloudPlatformClient.FieldsManagement;
using Aldevel.CloudPlatformClient.SecurityCacheManagement;
using Aldevel.CloudPlatformClient.SecurityProviderManagement;
using Aldevel.CloudPlatformClient.SourceManagement;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects.Fields;
using Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Aldevel.Framework.Rebuild;
using Aldevel.Framework.Serialization;
using Aldevel.Framework.Utils;

namespace Aldevel.CloudPlatformClient.IndexAdministration
{
    /// <summary>
    /// Every field is readonly and set once in the constructor, so any state that changes over time
    /// lives in the handlers, the setup monitor and the resource cache rather than in this class.
    /// </summary>
    public class CloudPlatformAdminModule : ICloudPlatformAdminModule
    {
        private const string TEMPORARY_SOURCE_FOR_SWAP_NAME =
            "Temporary source for {0}";

        /// <summary>
        /// One static logger for the class, named after the declaring type found through
        /// reflection.
        /// </summary>
        private static readonly ILogger s_Logger =
            AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Supplies the cloud platform configuration, the security configuration (IndexPermissions)
        /// and the invalidate delay in seconds.
        /// </summary>
        private readonly AldevelIndexConfiguration m_IndexConfiguration;
        /// <summary>
        /// Besides field work, exposes IndexDatabaseProperties, the property bag holding the
        /// lastSetupRequirements date that ShouldSetupRequirements reads and the setup monitor is
        /// built over.
        /// </summary>
        private readonly ICloudPlatformFieldsHandler m_CloudPlatformFieldsHandler;
        private readonly ICloudPlatformSecurityCacheHandler m_CloudPlatformSecurityCacheHandler;
        private readonly ICloudPlatformSecurityProviderHandler m_CloudPlatformSecurityProviderHandler;
        private readonly ICloudPlatformSourceHandler m_CloudPlatformSourceHandler;
        private readonly ICloudPlatformMappingsHandler m_CloudPlatformMappingsHandler;
        /// <summary>
        /// Taken from the field name translator. Builds the source name, the hashed source name,
        /// the index name and the cloud security provider name used throughout.
        /// </summary>
        private readonly IIndexNamesBuilder m_IndexNamesBuilder;
        private readonly IResourceCacheFactory m_ResourceCacheFactory;
        /// <summary>
        /// Minimum age the lastSetupRequirements date must reach before SetupRequirements does any
        /// work again.
        /// </summary>
        private readonly TimeSpan m_RequirementsInvalidateDelay;
        private readonly ISetupRequirementsMonitor m_SetupRequirementsMonitor;
        private readonly ICriticalExceptionHandler m_CriticalExceptionHandler;
        /// <summary>
        /// The single client used for permission checks, security provider statistics and as the
        /// key when asking the factory for the resource cache.
        /// </summary>
        private readonly ICloudPlatformClient m_CloudPlatformClient;
        private readonly IRebuildStatusReporter m_RebuildStatusReporter;

        /// <summary>
        /// Initializes a new instance of the <see cref="CloudPlatformAdminModule"/> class.
        /// </summary>
        /// <param name="p_IndexConfiguration">The index configuration.</param>
        /// <param name="p_CloudPlatformFieldsHandler">The cloud platform fields handler.</param>
        /// <param name="p_CloudPlatformSecurityProviderHandler">The cloud platform security provider handler.</param>
        /// <param name="p_CloudPlatformSecurityCacheHandler">The cloud platform security cache handler.</param>
        /// <param name="p_CloudPlatformSourceHandler">The cloud platform source handler.</param>
        /// <param name="p_FieldNameTranslator">The field name translator.</param>
        public CloudPlatformAdminModule(
            AldevelIndexConfiguration p_IndexConfiguration,
            ICloudPlatformFieldsHandler p_CloudPlatformFieldsHandler,
            ICloudPlatformSecurityProviderHandler p_CloudPlatformSecurityProviderHandler,
            ICloudPlatformSecurityCacheHandler p_CloudPlatformSecurityCacheHandler,
            ICloudPlatformSourceHandler p_CloudPlatformSourceHandler,
            IFieldNameTranslator p_FieldNameTranslator)
            : this(
                p_IndexConfiguration,
                p_CloudPlatformFieldsHandler,
                p_CloudPlatformSecurityProviderHandler,
                p_CloudPlatformSecurityCacheHandler,
                p_CloudPlatformSourceHandler,
                new CloudPlatformMappingsHandlerFactory().CreateMappingsHandler(
                    new CloudPlatformClientFactory().GetCloudPlatformClient(
                        p_IndexConfiguration.CloudPlatformConfiguration)),
                p_FieldNameTranslator,
                new SetupRequirementsMonitorFactory(),
                new CloudPlatformClientFactory(), new ResourceCacheFactory(),
                CriticalExceptionHandler.Instance, new RebuildStatusReporter())
        {
        }

        /// <summary>
        /// Receives factories instead of built objects for the monitor, client and cache. The
        /// monitor and client are created here, while the cache is requested from its factory on
        /// each use.
        /// </summary>
        internal CloudPlatformAdminModule(
            AldevelIndexConfiguration p_IndexConfiguration,
            ICloudPlatformFieldsHandler p_CloudPlatformFieldsHandler,
            ICloudPlatformSecurityProviderHandler p_CloudPlatformSecurityProviderHandler,
            ICloudPlatformSecurityCacheHandler p_CloudPlatformSecurityCacheHandler,
            ICloudPlatformSourceHandler p_CloudPlatformSourceHandler,
            ICloudPlatformMappingsHandler p_CloudPlatformMappingsHandler,
            IFieldNameTranslator p_FieldNameTranslator,
            ISetupRequirementsMonitorFactory p_SetupRequirementsMonitorFactory,
            ICloudPlatformClientFactory p_CloudPlatformClientFactory,
            IResourceCacheFactory p_ResourceCacheFactory,
            ICriticalExceptionHandler p_CriticalExceptionHandler,
            IRebuildStatusReporter p_RebuildStatusReporter)
        {
            // Every one of the twelve dependencies goes through the same non-null check before
            // anything is assigned or used; the lambda gives the check the parameter to report.
            Precondition.NotNull(p_IndexConfiguration,
                                 () => p_IndexConfiguration);
            Precondition.NotNull(p_CloudPlatformFieldsHandler,
                                 () => p_CloudPlatformFieldsHandler);
            Precondition.NotNull(p_CloudPlatformSecurityProviderHandler,
                                 () => p_CloudPlatformSecurityProviderHandler);
            Precondition.NotNull(p_CloudPlatformSecurityCacheHandler,
                                 () => p_CloudPlatformSecurityCacheHandler);
            Precondition.NotNull(p_CloudPlatformSourceHandler,
                                 () => p_CloudPlatformSourceHandler);
            Precondition.NotNull(p_CloudPlatformMappingsHandler,
                                 () => p_CloudPlatformMappingsHandler);
            Precondition.NotNull(p_FieldNameTranslator,
                                 () => p_FieldNameTranslator);
            Precondition.NotNull(p_SetupRequirementsMonitorFactory,
                                 () => p_SetupRequirementsMonitorFactory);
            Precondition.NotNull(p_CloudPlatformClientFactory,
                                 () => p_CloudPlatformClientFactory);
            Precondition.NotNull(p_ResourceCacheFactory,
                                 () => p_ResourceCacheFactory);
            Precondition.NotNull(p_CriticalExceptionHandler,
                                 () => p_CriticalExceptionHandler);
            Precondition.NotNull(p_RebuildStatusReporter,
                                 () => p_RebuildStatusReporter);

            m_IndexConfiguration = p_IndexConfiguration;
            m_CloudPlatformFieldsHandler = p_CloudPlatformFieldsHandler;
            m_CloudPlatformSecurityCacheHandler =
                p_CloudPlatformSecurityCacheHandler;
            m_CloudPlatformSecurityProviderHandler =
                p_CloudPlatformSecurityProviderHandler;
            m_CloudPlatformSourceHandler = p_CloudPlatformSourceHandler;
            m_CloudPlatformMappingsHandler = p_CloudPlatformMappingsHandler;
            // Only the names builder is kept from the translator; nothing else on it is used
            // later.
            m_IndexNamesBuilder = p_FieldNameTranslator.IndexNamesBuilder;
            // The configured value is read as seconds, e.g. 300 gives a five-minute window in
            // ShouldSetupRequirements.
            m_RequirementsInvalidateDelay = TimeSpan.FromSeconds(
                p_IndexConfiguration.RequirementsInvalidateDelay);
            // Built over the same IndexDatabaseProperties from which ShouldSetupRequirements reads
            // lastSetupRequirements, so the monitor and the skip check share that state.
            m_SetupRequirementsMonitor = p_SetupRequirementsMonitorFactory
                .Create(
                    m_CloudPlatformFieldsHandler
                        .IndexDatabaseProperties);
            m_CloudPlatformClient = p_CloudPlatformClientFactory
                .GetCloudPlatformClient(
                    m_IndexConfiguration
                        .CloudPlatformConfiguration);
            m_ResourceCacheFactory = p_ResourceCacheFactory;
            m_CriticalExceptionHandler = p_CriticalExceptionHandler;
            m_RebuildStatusReporter = p_RebuildStatusReporter;
        }

        /// <summary>
        /// Replaces the direct requests to the index with calls to cache.
        /// </summary>
        public void BeginCachedResourcesPeriod()
        {
            // Works on whatever cache the factory returns for this module's client.
            // SetupRequirements pairs it with EndCachedResourcesPeriod in a finally block, and
            // other callers are expected to do the same.
            GetResourceCache().BeginCachedPeriod();
        }

        /// <summary>
        /// Cleans up the unused resources.
        /// </summary>
        public void CleanUpUnusedResources()
        {
            s_Logger.TraceEntering("CleanUpUnusedResources");

            // Security providers are cleaned only when index permissions are on; unused fields are
            // cleaned in every case.
            if (IsIndexPermissionsEnabled())
            {
                m_CloudPlatformSecurityProviderHandler
                    .CleanUpUnusedSecurityProviders();
            }

            m_CloudPlatformFieldsHandler.CleanUpUnusedFields();

            s_Logger.TraceExiting("CleanUpUnusedResources");
        }

        /// <summary>
        /// Records the number of requests sent and aggregates all the cached periods. After this method is called, the next calls to the
        /// communication handler will request data from the cloud and stop using existing cache.
        /// </summary>
        public void ClearCachedPeriods()
        {
            // Delegates to the cache for this module's client; no local state is touched.
            GetResourceCache().ClearCachedPeriods();
        }

        /// <summary>
        /// Resume sending direct requests to the cloud platform.
        /// </summary>
        public void EndCachedResourcesPeriod()
        {
            GetResourceCache().EndCachedPeriod();
        }

        /// <summary>
        /// Gets the communication hash code.
        /// </summary>
        /// <returns></returns>
        public int GetCommunicationHashCode()
        {
            // Derived purely from the CloudPlatformConfiguration object's own GetHashCode, so it
            // changes exactly when that object's hash does.
            return m_IndexConfiguration.CloudPlatformConfiguration.GetHashCode();
        }

        /// <summary>
        /// Gets the unused fields count.
        /// </summary>
        /// <returns></returns>
        public int GetUnusedFieldsCount()
        {
            return m_CloudPlatformFieldsHandler.GetUnusedFieldsCount();
        }

        /// <summary>
        /// Setups the components required for the Index Provider to perform rebuild, sync request properties and document add/delete operations.
        /// The requirements are: security provider, source and fields.
        /// </summary>
        public void SetupRequirements()
        {
            s_Logger.TraceEntering("SetupRequirements");
            // Built before the skip check so the "skipping" message can also name the source.
            string sourceName = m_IndexNamesBuilder.BuildSourceName();
            // First, cheap check done without entering the monitor, so a recent setup returns at
            // once without opening a cached period.
            if (ShouldSetupRequirements())
            {
                try
                {
                    // The date is read again after entering the monitor and opening the cached
                    // period. If it became recent in the meantime, the body is skipped, but the
                    // finally block still ends the period and exits the monitor.
                    m_SetupRequirementsMonitor.EnterSetupRequirements();
                    BeginCachedResourcesPeriod();
                    if (ShouldSetupRequirements())
                    {
                        LogInfoSetupRequirements(sourceName, "Synchronizing source...");

                        // Fields go first and their results are kept for the mapping step. The
                        // security provider is updated before the source, because UpdateSource
                        // passes that provider's name to the source.
                        FieldsUpdateResults fieldsUpdateResults = UpdateFields(sourceName);
                        UpdateSecurityProvider();
                        UpdateSource(sourceName);

                        // Mappings are touched last, after the source has been updated, using the
                        // field results gathered above.
                        DeleteFieldsAndUpdateMappings(sourceName, fieldsUpdateResults);

                        // Reached only when every step above succeeded; an exception skips it, so
                        // the completion is not recorded.
                        m_SetupRequirementsMonitor.SetupRequirementsCompleted();
                        LogInfoSetupRequirements(sourceName, "Source synchronized.");
                    }
                }
                catch (Exception e)
                {
                    // The error is logged and reported as a rebuild status, then rethrown with
                    // throw; so the caller sees the original exception and stack.
                    LogErrorSetupRequirements(e.Message);
                    throw;
                }
                finally
                {
                    // Runs on success, on failure and when the second check skipped the body, so a
                    // cached period opened here is never left open.
                    EndCachedResourcesPeriod();
                    m_SetupRequirementsMonitor.ExitSetupRequirements();
                }
            }
            else
            {
                LogInfoSetupRequirements(sourceName, "Source was synchronized recently. Skipping synchronization.");
            }

            s_Logger.TraceExiting("SetupRequirements");
        }

        /// <summary>
        /// Determines whether [is source using security provider] [the specified source name].
        /// </summary>
        /// <param name="p_SourceName">Name of the source.</param>
        /// <param name="p_SecurityProviderName">Name of the security provider.</param>
        /// <returns></returns>
        public bool IsSourceUsingSecurityProvider(string p_SourceName,
                                                  string p_SecurityProviderName)
        {
            s_Logger.TraceEntering("IsSourceUsingSecurityProvider");

            // Both names must be non-empty before the source handler is asked.
            Precondition.NotEmpty(p_SourceName, () => p_SourceName);
            Precondition.NotEmpty(p_SecurityProviderName,
                                  () => p_SecurityProviderName);

            bool isSourceUsingSecurityProvider = m_CloudPlatformSourceHandler
                .IsSourceUsingSecurityProvider(p_SourceName,
                                               p_SecurityProviderName);

            s_Logger.TraceExiting("IsSourceUsingSecurityProvider");
            return isSourceUsingSecurityProvider;
        }

        /// <summary>
        /// Initializes the fields cache. For the separated single index provider.
        /// </summary>
        /// <param name="p_IndexName">Name of the index.</param>
        public void InitializeFieldsCache(string p_IndexName)
        {
            // Index name is passed through unchanged; this module keeps no fields cache of its
            // own.
            m_CloudPlatformFieldsHandler.InitializeFieldsCache(p_IndexName);
        }

        /// <summary>
        /// Invalidates SetupRequirements by updating the IndexDatabaseProperty returned by GetPropertyValue("lastSetupRequirements") so that the
        /// next call to SetupRequirement will not exit prematurely.
        /// </summary>
        public void InvalidateSetupRequirements()
        {
            // Besides invalidating the monitor, resets the critical exception handler's delay.
            m_SetupRequirementsMonitor.InvalidateSetupRequirements();
            m_CriticalExceptionHandler.ResetDelay();
        }

        /// <summary>
        /// Determines whether the Cloud Platform Security Provider provided parameters is present [the specified security provider name].
        /// </summary>
        /// <param name="p_SecurityProviderName">Name of the security provider.</param>
        /// <param name="p_SecurityProviderType">Type of the security provider.</param>
        /// <returns></returns>
        public bool IsSecurityProviderPresent(string p_SecurityProviderName,
                                              string p_SecurityProviderType)
        {
            s_Logger.TraceEntering("IsSecurityProviderPresent");

            // Both name and type must be non-empty before the security provider handler is asked.
            Precondition.NotEmpty(p_SecurityProviderName,
                                  () => p_SecurityProviderName);
            Precondition.NotEmpty(p_SecurityProviderType,
                                  () => p_SecurityProviderType);

            bool isSecurityProviderPresent =
                m_CloudPlatformSecurityProviderHandler.IsSecurityProviderPresent(
                    p_SecurityProviderName, p_SecurityProviderType);

            s_Logger.TraceExiting("IsSecurityProviderPresent");
            return isSecurityProviderPresent;
        }

        /// <summary>
        /// Forces updating the security provider in the cloud.
        /// </summary>
        public void ForceSecurityProviderUpdate()
        {
            // Uses the same provider name as UpdateSecurityProvider; both do nothing when index
            // permissions are off.
            if (IsIndexPermissionsEnabled())
            {
                m_CloudPlatformSecurityProviderHandler.ForceUpdateSecurityProvider(m_IndexNamesBuilder.BuildCloudSecurityProviderName());
            }
        }

        /// <summary>
        /// Updates the security provider in the cloud.
        /// </summary>
        public void UpdateSecurityProvider()
        {
            if (IsIndexPermissionsEnabled())
            {
                m_CloudPlatformSecurityProviderHandler.UpdateSecurityProvider(m_IndexNamesBuilder.BuildCloudSecurityProviderName());
            }
        }

        /// <summary>
        /// Refreshes the cloud security cache.
        /// </summary>
        public void RefreshSecurityCache()
        {
            // Does nothing unless index permissions are on, which costs one client call for the
            // permission check.
            if (IsIndexPermissionsEnabled())
            {
                m_CloudPlatformSecurityCacheHandler.RefreshSecurityCache();
            }
        }

        /// <summary>
        /// Refreshes the security cache if entities in error in the security provider.
        /// </summary>
        /// <param name="p_SecurityProviderName">Name of the security provider.</param>
        public void RefreshSecurityCacheIfEntitiesInError(string p_SecurityProviderName)
        {
            s_Logger.TraceEntering("RefreshSecurityCacheIfEntitiesInError");

            // Validated before the permission test, so an empty name is rejected even when
            // permissions are off.
            Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

            if (IsIndexPermissionsEnabled())
            {
                // A null statistics object or zero entities in error leaves the cache alone. With
                // 3 entities in error, RefreshSecurityCache runs and checks permissions again,
                // making a second call to the client.
                SecurityProviderStatistics securityProviderStatistics =
                    m_CloudPlatformClient.GetSecurityProviderStatistics(p_SecurityProviderName);

                if (securityProviderStatistics != null && securityProviderStatistics.NumberOfEntitiesInError > 0)
                {
                    RefreshSecurityCache();
                }
            }

            s_Logger.TraceExiting("RefreshSecurityCacheIfEntitiesInError");
        }

        /// <summary>
        /// Updates a specific entity in the cloud security cache.
        /// </summary>
        /// <param name="p_Name">The name of the entity to update.</param>
        /// <param name="p_Type">The type of the entity to update.</param>
        /// <param name="p_SecurityProviderName">Name of the security provider of the entity.</param>
        public void UpdateSecurityCacheEntity(string p_Name, string p_Type, string p_SecurityProviderName)
        {
            // No permission check here, unlike RefreshSecurityCache; all three values must be
            // non-empty.
            Precondition.NotEmpty(p_Name, () => p_Name);
            Precondition.NotEmpty(p_Type, () => p_Type);
            Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

            m_CloudPlatformSecurityCacheHandler.UpdateSecurityCacheEntity(p_Name, p_Type, p_SecurityProviderName);
        }

        /// <summary>
        /// Waits for entities in the security provider to be populated in the cloud.
        /// </summary>
        /// <param name="p_SecurityProviderName">Name of the security provider.</param>
        /// <returns></returns>
        public bool WaitForEntitiesInSecurityProvider(string p_SecurityProviderName)
        {
            // The result comes straight from the security provider handler.
            Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

            return m_CloudPlatformSecurityProviderHandler.WaitForEntitiesInSecurityProvider(p_SecurityProviderName);
        }

        /// <summary>
        /// Requested from the factory on every call, keyed by this module's single client.
        /// </summary>
        private IResourceCache GetResourceCache()
        {
            return m_ResourceCacheFactory.GetResourceCache(m_CloudPlatformClient);
        }

        /// <summary>
        /// Passes the plain source name, the index name and the hashed source name together.
        /// </summary>
        private FieldsUpdateResults UpdateFields(string p_SourceName)
        {
            return m_CloudPlatformFieldsHandler.UpdateFields(
                p_SourceName,
                m_IndexNamesBuilder.GetIndexName(),
                m_IndexNamesBuilder.BuildHashedSourceName());
        }

        /// <summary>
        /// With permissions off, the source is updated with a null security provider name.
        /// </summary>
        private void UpdateSource(string p_SourceName)
        {
            string securityProviderName = null;
            if (IsIndexPermissionsEnabled())
            {
                securityProviderName = m_IndexNamesBuilder.BuildCloudSecurityProviderName();
            }

            m_CloudPlatformSourceHandler.UpdateSource(
                p_SourceName, securityProviderName);
        }

        private void DeleteFieldsAndUpdateMappings(string p_SourceName, FieldsUpdateResults p_FieldsUpdateResults)
        {
            // When nothing needs deleting or recreating, only the AddMappings call at the end
            // runs.
            if (p_FieldsUpdateResults.ShouldDeleteOrRecreateFields())
            {
                // Union removes duplicate names using the default case-sensitive string
                // comparison. For example, deletes ["a","b"], removed mappings ["b"] and recreates
                // ["c"] give ["a","b","c"].
                var fieldsToExcludeFromUpdate = p_FieldsUpdateResults.FieldsToDelete.Select(field => field.Name)
                                                                    .Union(p_FieldsUpdateResults.MappingsToRemove.Select(rule => rule.Name))
                                                                    .Union(p_FieldsUpdateResults.FieldsToRecreate.Select(field => field.Name))
                                                                    .ToList();

                // Mappings for these names are removed before any field is deleted. The returned
                // rules are the removed ones, kept for merging below.
                var mappingRules = m_CloudPlatformMappingsHandler.RemoveMappings(p_SourceName, fieldsToExcludeFromUpdate);

                // Drops cached field data so the deletions and additions below are not answered
                // from a stale cache.
                GetResourceCache().InvalidateFields();

                m_CloudPlatformFieldsHandler.DeleteFields(p_FieldsUpdateResults.FieldsToDelete);

                // A field whose type changed is deleted and then added again, after the plain
                // deletions have run.
                if (p_FieldsUpdateResults.FieldsToRecreate.Any())
                {
                    s_Logger.Info(
                        "{0} fields have had their type changed and need to be recreated.",
                        p_FieldsUpdateResults.FieldsToRecreate.Count);
                    m_CloudPlatformFieldsHandler.DeleteFields(p_FieldsUpdateResults.FieldsToRecreate);
                    m_CloudPlatformFieldsHandler.AddFields(p_FieldsUpdateResults.FieldsToRecreate);
                }

                // Each removed rule is matched to a new rule on Field, ignoring case. The removed
                // rule takes the new content, then the new rule merges with it. Removed rules with
                // no match are not re-added.
                foreach (MappingRuleConfig removedMappingRule in mappingRules)
                {
                    MappingRuleConfig mappingRule = p_FieldsUpdateResults.MappingRules.FirstOrDefault(rule => rule.Field.EqualsIgnoreCase(removedMappingRule.Field));

                    if (mappingRule != null)
                    {
                        removedMappingRule.MergeContent(mappingRule.Content);
                        mappingRule.MergeWith(removedMappingRule);
                    }

                }
            }

            // Runs in every case, adding the (possibly merged) rules from the update results to
            // the source.
            m_CloudPlatformMappingsHandler.AddMappings(p_SourceName, p_FieldsUpdateResults.MappingRules);
        }

        private bool ShouldSetupRequirements()
        {
            // The date is read from the property bag shared with the setup monitor.
            DateTime lastSetupRequirements =
                m_CloudPlatformFieldsHandler
                    .IndexDatabaseProperties
                    .GetDateValue("lastSetupRequirements");

            bool shouldSetupRequirements = true;
            // ToUniversalTime converts Local values, leaves Utc values unchanged and treats
            // Unspecified as local. For example, with a 300-second delay and a last setup 120
            // seconds ago, 120 < 300 gives false.
            if (DateTime.UtcNow - lastSetupRequirements.ToUniversalTime() <
                m_RequirementsInvalidateDelay)
            {
                shouldSetupRequirements = false;
            }

            return shouldSetupRequirements;
        }

        private void CreateTemporarySource(string p_OldSecurityProviderName)
        {
            m_CloudPlatformSourceHandler.UpdateSource(
                string.Format(TEMPORARY_SOURCE_FOR_SWAP_NAME,
                              p_OldSecurityProviderName),
                p_OldSecurityProviderName);
        }

        private void DeleteTemporarySource(string p_OldSecurityProviderName)
        {
            m_CloudPlatformSourceHandler.DeleteSource(
                string.Format(TEMPORARY_SOURCE_FOR_SWAP_NAME,
                              p_OldSecurityProviderName));
        }

        /// <summary>
        /// The cloud client is called first, even when IndexPermissions is false, so every gated
        /// operation costs one client call.
        /// </summary>
        private bool IsIndexPermissionsEnabled()
        {
            // Verify if we are allowed to create security provider in this organization.
            bool canCreateSecurityProviders = m_CloudPlatformClient
                .IsSecurityProviderCreationAllowed(m_IndexConfiguration.CloudPlatformConfiguration.OrganizationId);

            // Both the configuration flag and the organization's permission must be true.
            return m_IndexConfiguration.SecurityConfiguration.IndexPermissions && canCreateSecurityProviders;
        }

        /// <summary>
        /// The log line gets the source-formatted message, while the reporter gets the bare message
        /// as Information for the GetRebuildStatus phase, tagged with the index name.
        /// </summary>
        private void LogInfoSetupRequirements(string p_SourceName, string p_Message)
        {
            s_Logger.Info(p_SourceName.FormatRebuildTaskMessage(p_Message));
            m_RebuildStatusReporter.ReportRebuildStatusUpdate(
                    m_IndexNamesBuilder.GetIndexName(),
                    RebuildPhase.GetRebuildStatus,
                    RebuildPhaseStatus.Information,
                    p_Message);
        }

        /// <summary>
        /// The log gets the bare message, while the reporter gets it prefixed with a fixed sentence
        /// as Error for the GetRebuildStatus phase.
        /// </summary>
        private void LogErrorSetupRequirements(string p_Message)
        {
            s_Logger.Error(p_Message);
            m_RebuildStatusReporter.ReportRebuildStatusUpdate(
                    m_IndexNamesBuilder.GetIndexName(),
                    RebuildPhase.GetRebuildStatus,
                    RebuildPhaseStatus.Error,
                    string.Format("An error has occurred when trying to set up the index. {0}",
                                  p_Message));
        }
    }
}
