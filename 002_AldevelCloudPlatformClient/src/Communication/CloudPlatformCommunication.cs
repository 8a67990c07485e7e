/*
 * Implements the cloud side of the index communication contract by passing most calls to injected
 * collaborators. An admin module handles fields, the security provider and cached-resource
 * periods. A document indexer handles pushes and brackets each rebuild, and an organization
 * handler answers pause and provisioning questions. Statistics and an expanded-permissions handler
 * cover counts, source configs and security entities. StopRebuild is the main orchestration: it
 * rejects a paused organization, polls until initial provisioning is done or times out, waits for
 * security entities when index permissions are enabled, and, once past the pause check, always
 * lets the indexer finish its rebuild. Rebuild progress goes both to the log and to the rebuild
 * status reporter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

using Aldevel.CloudPlatformClient.DocumentManagement;
using Aldevel.CloudPlatformClient.Exceptions;
using Aldevel.CloudPlatformClient.IndexAdministration;
using Aldevel.CloudPlatformClient.OrganizationManagement;
using Aldevel.CloudPlatformClient.SecurityProviderManagement;
using Aldevel.CloudPlatformClient.Statistics;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Log;
using Aldevel.Framework.Rebuild;
using Aldevel.Framework.Utils;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.SearchProvider.Licensing.Logging;

namespace Aldevel.CloudPlatformClient.Communication
{
  /// <summary>
  /// Stateless apart from its nine collaborators, which are assigned once in the constructor and
  /// never replaced. Calls with no cloud counterpart are no-ops, return constants or throw.
  /// </summary>
  public class CloudPlatformCommunication : ICloudPlatformCommunication
  {
    private readonly ICloudPlatformAdminModule m_CloudPlatformAdminModule;
    private readonly ICloudPlatformDocumentIndexer m_CloudPlatformDocumentIndexer;
    private readonly ICloudPlatformOrganizationHandler m_CloudPlatformOrganizationHandler;
    private readonly IExpandedPermissionsHandler m_ExpandedPermissionsHandler;
    private readonly IIndexStatistics m_IndexStatistics;
    private readonly IJobUtilities m_JobUtilities;
    private readonly IAldevelSettings m_AldevelSettings;
    private readonly IRebuildStatusReporter m_RebuildStatusReporter;
    private readonly ICriticalExceptionHandler m_CriticalExceptionHandler;

    /// <summary>
    /// One logger shared by all instances, named after the declaring type.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Constant true, so callers can branch on the cloud variant without checking the concrete
    /// type.
    /// </summary>
    public bool IsCloud
    {
      get { return true; }
    }

    /// <summary>
    /// Public entry point that takes six collaborators and builds default settings, a new rebuild
    /// status reporter and the shared critical exception handler singleton.
    /// </summary>
    public CloudPlatformCommunication(ICloudPlatformAdminModule p_CloudPlatformAdminModule, ICloudPlatformDocumentIndexer p_CloudPlatformDocumentIndexer, ICloudPlatformOrganizationHandler p_CloudPlatformOrganizationHandler, IIndexStatistics p_IndexStatistics, IJobUtilities p_JobUtilities, IExpandedPermissionsHandler p_ExpandedPermissionsHandler)
      : this(p_CloudPlatformAdminModule, p_CloudPlatformDocumentIndexer, p_CloudPlatformOrganizationHandler, p_IndexStatistics, p_JobUtilities, p_ExpandedPermissionsHandler, new AldevelSettings(new SettingsWrapper()), new RebuildStatusReporter(), CriticalExceptionHandler.Instance)
    {
    }

    /// <summary>
    /// Full constructor, internal so the defaulted collaborators can be injected directly; every
    /// one of the nine arguments must be non-null or the precondition throws before any field is
    /// set.
    /// </summary>
    internal CloudPlatformCommunication(ICloudPlatformAdminModule p_CloudPlatformAdminModule, ICloudPlatformDocumentIndexer p_CloudPlatformDocumentIndexer, ICloudPlatformOrganizationHandler p_CloudPlatformOrganizationHandler, IIndexStatistics p_IndexStatistics, IJobUtilities p_JobUtilities, IExpandedPermissionsHandler p_ExpandedPermissionsHandler, IAldevelSettings p_AldevelSettings, IRebuildStatusReporter p_RebuildStatusReporter, ICriticalExceptionHandler p_CriticalExceptionHandler)
    {
      Precondition.NotNull(p_CloudPlatformAdminModule, () => p_CloudPlatformAdminModule);
      Precondition.NotNull(p_CloudPlatformDocumentIndexer, () => p_CloudPlatformDocumentIndexer);
      Precondition.NotNull(p_CloudPlatformOrganizationHandler, () => p_CloudPlatformOrganizationHandler);
      Precondition.NotNull(p_IndexStatistics, () => p_IndexStatistics);
      Precondition.NotNull(p_JobUtilities, () => p_JobUtilities);
      Precondition.NotNull(p_ExpandedPermissionsHandler, () => p_ExpandedPermissionsHandler);
      Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
      Precondition.NotNull(p_RebuildStatusReporter, () => p_RebuildStatusReporter);
      Precondition.NotNull(p_CriticalExceptionHandler, () => p_CriticalExceptionHandler);

      m_CloudPlatformAdminModule = p_CloudPlatformAdminModule;
      m_CloudPlatformDocumentIndexer = p_CloudPlatformDocumentIndexer;
      m_CloudPlatformOrganizationHandler = p_CloudPlatformOrganizationHandler;
      m_IndexStatistics = p_IndexStatistics;
      m_JobUtilities = p_JobUtilities;
      m_ExpandedPermissionsHandler = p_ExpandedPermissionsHandler;
      m_AldevelSettings = p_AldevelSettings;
      m_RebuildStatusReporter = p_RebuildStatusReporter;
      m_CriticalExceptionHandler = p_CriticalExceptionHandler;
    }

    /// <summary>
    /// Forwarded as is; pairs with EndCachedResourcesPeriod, and the admin module owns whatever
    /// caching happens in between.
    /// </summary>
    public void BeginCachedResourcesPeriod()
    {
      m_CloudPlatformAdminModule.BeginCachedResourcesPeriod();
    }

    /// <summary>
    /// Only traces entry and exit; the injected collaborators are not disposed here.
    /// </summary>
    public void Dispose()
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    /// <summary>
    /// Throws for every date, so callers must not rely on date-based cleanup in the cloud variant.
    /// </summary>
    public void CleanIndex(DateTime p_CleanupDate)
    {
      throw new NotSupportedException("This call does not exists on the Aldevel Cloud API.");
    }

    public void CleanUpUnusedResources()
    {
      m_CloudPlatformAdminModule.CleanUpUnusedResources();
    }

    public void ClearCachedPeriods()
    {
      m_CloudPlatformAdminModule.ClearCachedPeriods();
    }

    public void ClearIdentityExistenceCache()
    {
      m_CloudPlatformDocumentIndexer.ClearIdentityExistenceCache();
    }

    /// <summary>
    /// Only traces; there is no separate commit step here, since documents go straight to the
    /// document indexer in PushDocument.
    /// </summary>
    public void Commit()
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    public void EndCachedResourcesPeriod()
    {
      m_CloudPlatformAdminModule.EndCachedResourcesPeriod();
    }

    public SourceStatistics GetSourceStatistics(string p_SourceName)
    {
      return m_IndexStatistics.GetSourceStatistics(p_SourceName);
    }

    public void DeleteAllSecurityEntities()
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      m_ExpandedPermissionsHandler.DeleteAllSecurityEntities();

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    public void DeleteSecurityEntity(string p_EntityName, string p_EntityType)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      m_ExpandedPermissionsHandler.DeleteSecurityEntity(p_EntityName, p_EntityType);

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    /// <summary>
    /// Checks the critical error flag recorded under "DOCUMENT_LIMIT_EXCEEDED". When it is set, the
    /// method logs the message, reports the Warmup phase as Error and throws StopRebuildException
    /// so the rebuild aborts. When it is not set, the method returns without doing anything.
    /// </summary>
    public void EnsureDocumentLimitWasNotExceeded(RebuildContext p_Context)
    {
      Precondition.NotNull(p_Context, () => p_Context);

      if (m_CriticalExceptionHandler.HasCriticalErrorOccurred("DOCUMENT_LIMIT_EXCEEDED"))
      {
        s_Logger.Info(LoggerUtilities.FormatRebuildTaskMessage(p_Context.SourceName, "License document limit exceeded. Indexing operations are disabled."));
        m_RebuildStatusReporter.ReportRebuildStatusUpdate(p_Context.IndexName, RebuildPhase.Warmup, RebuildPhaseStatus.Error, "License document limit exceeded. Indexing operations are disabled.");
        throw new StopRebuildException("License document limit exceeded. Indexing operations are disabled.");
      }
    }

    public int GetUnusedFieldsCount()
    {
      return m_CloudPlatformAdminModule.GetUnusedFieldsCount();
    }

    /// <summary>
    /// Same work as InitializeAdminModule, under its own trace entry.
    /// </summary>
    public void Initialize()
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      InitializeAdminModule();

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    /// <summary>
    /// Rejects an empty index name before the admin module loads its field cache.
    /// </summary>
    public void InitializeCache(string p_IndexName)
    {
      Precondition.NotEmpty(p_IndexName, () => p_IndexName);

      m_CloudPlatformAdminModule.InitializeFieldsCache(p_IndexName);
    }

    /// <summary>
    /// Setup requirements are skipped while the install job is running, so calling this during
    /// installation leaves the admin module unset up.
    /// </summary>
    public void InitializeAdminModule()
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      if (!m_JobUtilities.IsInstallJobRunning())
      {
        m_CloudPlatformAdminModule.SetupRequirements();
      }

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    public bool IsOrganizationPaused()
    {
      return m_CloudPlatformOrganizationHandler.IsOrganizationPaused();
    }

    public void PushDocument(AldevelIndexableItem p_Item, string p_DatabaseName)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      m_CloudPlatformDocumentIndexer.PushDocument(p_Item, p_DatabaseName);

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    /// <summary>
    /// Order matters: the security provider is updated first, then every expansion is pushed, and
    /// only after initial provisioning is the security cache refreshed. The provisioning check here
    /// calls the handler directly, so its exceptions propagate unwrapped, unlike in the rebuild
    /// polling.
    /// </summary>
    public void PushAllSecurityEntityExpansions()
    {
      m_CloudPlatformAdminModule.UpdateSecurityProvider();
      m_ExpandedPermissionsHandler.PushAllSecurityEntityExpansions();

      if (m_CloudPlatformOrganizationHandler.IsOrganizationInitialProvisioningDone())
      {
        RefreshSecurityCache();
        // Reactivation is optional and, per the comment below, must not abort a rebuild; every
        // exception from it is swallowed without logging.
        if (m_ExpandedPermissionsHandler.ShouldReactivateDisabledSecurityEntitiesOnRebuild)
        {
          try
          {
            m_ExpandedPermissionsHandler.ReactivateDisabledSecurityEntities();
          }
          catch
          {
            //we don't want the rebuild to stop if we can't contact the security provider to reactivate the security entities
          }
        }
      }
    }

    public void PushSecurityEntityExpansion(string p_EntityName, string p_EntityType)
    {
      m_ExpandedPermissionsHandler.PushSecurityEntityExpansion(p_EntityName, p_EntityType);
    }
    
    /// <summary>
    /// Does nothing until the organization's initial provisioning is done.
    /// </summary>
    public void ReactivateDisabledSecurityEntities()
    {
      if (m_CloudPlatformOrganizationHandler.IsOrganizationInitialProvisioningDone())
      {
        m_ExpandedPermissionsHandler.ReactivateDisabledSecurityEntities();
      }
    }

    /// <summary>
    /// Validates the context and hands the start of the rebuild to the document indexer.
    /// </summary>
    public void StartRebuild(RebuildContext p_Context)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      Precondition.NotNull(p_Context, () => p_Context);

      // Delegate to document indexer
      m_CloudPlatformDocumentIndexer.StartRebuild(p_Context);

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    /// <summary>
    /// Finishing a rebuild runs validations first, then always delegates to the document indexer,
    /// unless the organization is paused.
    /// </summary>
    public void StopRebuild(RebuildContext p_Context)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      Precondition.NotNull(p_Context, () => p_Context);
      // This check sits before the try, so a paused organization throws without the document
      // indexer's StopRebuild ever being called.
      if (IsOrganizationPaused())
      {
        throw new StopRebuildException("The organization is currently paused, preventing indexing operations. Aborting rebuild.");
      }

      // Provisioning or security checks may throw StopRebuildException, but the finally still lets
      // the indexer close its rebuild before the exception propagates.
      try
      {
        EnsureOrganizationIsProvisioned(p_Context);
        EnsureSecurityProviderHasCoherentState(p_Context, m_ExpandedPermissionsHandler.SecurityProviderName);

        // Re-checked here because EnsureSecurityProviderHasCoherentState only waits. The cache
        // refresh for entities in error happens only when index permissions are enabled.
        if (m_ExpandedPermissionsHandler.IsIndexPermissionsEnabled())
        {
          m_CloudPlatformAdminModule.RefreshSecurityCacheIfEntitiesInError(m_ExpandedPermissionsHandler.SecurityProviderName);
        }
      }
      finally
      {
        // Delegate to document indexer
        m_CloudPlatformDocumentIndexer.StopRebuild(p_Context);
      }

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    /// <summary>
    /// Username and password are ignored; the admin module forces a security provider update with
    /// its own configuration.
    /// </summary>
    public void ForceUserIdentityUpdate(string p_Username, string p_Password)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      m_CloudPlatformAdminModule.ForceSecurityProviderUpdate();

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    /// <summary>
    /// Like ForceUserIdentityUpdate but uses the non-forced update; the credentials are ignored as
    /// well.
    /// </summary>
    public void UpdateUserIdentity(string p_Username, string p_Password)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      m_CloudPlatformAdminModule.UpdateSecurityProvider();

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    public void RefreshSecurityCache()
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      m_CloudPlatformAdminModule.RefreshSecurityCache();

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    /// <summary>
    /// All three values must be non-empty before the admin module updates the single cached entity.
    /// </summary>
    public void UpdateSecurityCacheEntity(string p_Name, string p_Type, string p_SecurityProviderName)
    {
      Precondition.NotEmpty(p_Name, () => p_Name);
      Precondition.NotEmpty(p_Type, () => p_Type);
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      m_CloudPlatformAdminModule.UpdateSecurityCacheEntity(p_Name, p_Type, p_SecurityProviderName);
    }

    /// <summary>
    /// Always returns an empty sequence after a debug log, never null.
    /// </summary>
    public IEnumerable<string> GetCollectionNames()
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      s_Logger.Debug("Collections do not exist in Cloud version of Aldevel. Returning empty enumerable.");

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);

      return Enumerable.Empty<string>();
    }

    /// <summary>
    /// Count comes from index statistics after the source name is checked for emptiness; the two
    /// methods below follow the same pattern.
    /// </summary>
    public int GetNumberOfFields(string p_SourceName)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      Precondition.NotEmpty(p_SourceName, () => p_SourceName);

      int result = m_IndexStatistics.GetNumberOfFields(p_SourceName);

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);

      return result;
    }

    public int GetNumberOfDocuments(string p_SourceName)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      Precondition.NotEmpty(p_SourceName, () => p_SourceName);

      int result = m_IndexStatistics.GetNumberOfDocuments(p_SourceName);

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);

      return result;
    }

    public int GetNumberOfDocumentsToDelete(string p_SourceName)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      Precondition.NotEmpty(p_SourceName, () => p_SourceName);

      int result = m_IndexStatistics.GetNumberOfDocumentsToDelete(p_SourceName);

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);

      return result;
    }

    /// <summary>
    /// Invalidates the admin module's setup requirements and clears the index statistics.
    /// </summary>
    public void InvalidateSetupRequirements()
    {
      m_CloudPlatformAdminModule.InvalidateSetupRequirements();
      m_IndexStatistics.Clear();
    }

    public bool IsIndexPermissionsEnabled()
    {
      return m_ExpandedPermissionsHandler.IsIndexPermissionsEnabled();
    }

    public bool IsSecurityProviderPresent(string p_SecurityProviderName, string p_SecurityProviderType)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);
      Precondition.NotEmpty(p_SecurityProviderType, () => p_SecurityProviderType);

      bool result = m_CloudPlatformAdminModule.IsSecurityProviderPresent(p_SecurityProviderName, p_SecurityProviderType);

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);

      return result;
    }

    /// <summary>
    /// Does not contact the platform: every provider name, even empty, is reported healthy.
    /// </summary>
    public bool IsSecurityProviderHealthy(string p_SecurityProviderName)
    {
      s_Logger.Debug("This call does not exists on the Aldevel Cloud API. Will return true.");
      return true;
    }

    /// <summary>
    /// A source counts as outdated when statistics return no config for it or its config does not
    /// reference the given provider. Example: a config referencing only "A" queried with "B" yields
    /// true; queried with "A" it yields false.
    /// </summary>
    public bool IsSourceOutdated(string p_SourceName, string p_SecurityProviderName)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      Precondition.NotEmpty(p_SourceName, () => p_SourceName);
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      CloudSourceConfig sourceConfig = m_IndexStatistics.GetSourceConfig(p_SourceName);
      // The null check short-circuits, so SourceContainsSecurityProvider never receives a null
      // config.
      bool result = sourceConfig == null || !SourceContainsSecurityProvider(sourceConfig, p_SecurityProviderName);

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);

      return result;
    }

    public bool IsSourceUsingSecurityProvider(string p_SourceName, string p_SecurityProviderName)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      Precondition.NotEmpty(p_SourceName, () => p_SourceName);
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      bool result = m_CloudPlatformAdminModule.IsSourceUsingSecurityProvider(p_SourceName, p_SecurityProviderName);

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);

      return result;
    }

    public int GetCommunicationHashCode()
    {
      return m_CloudPlatformAdminModule.GetCommunicationHashCode();
    }

    /// <summary>
    /// Plain membership test on the config's security provider references; the caller guarantees
    /// the config is non-null.
    /// </summary>
    private bool SourceContainsSecurityProvider(CloudSourceConfig p_SourceConfig, string p_SecurityProviderName)
    {
      return p_SourceConfig.SecurityProviderReferences.Contains(p_SecurityProviderName);
    }

    /// <summary>
    /// Does nothing when index permissions are disabled. Otherwise it blocks until the admin module
    /// reports entities or its wait ends. A timeout does not abort the rebuild; it only changes the
    /// logged message.
    /// </summary>
    private void EnsureSecurityProviderHasCoherentState(RebuildContext p_Context, string p_SecurityProviderName)
    {
      if (m_ExpandedPermissionsHandler.IsIndexPermissionsEnabled())
      {
        LogInfoDocumentsValidation(p_Context.IndexName, p_Context.SourceName, "Waiting for security provider to contain entities...");

        string log = m_CloudPlatformAdminModule.WaitForEntitiesInSecurityProvider(p_SecurityProviderName)
          ? "Security provider contains entities."
          : "The security provider does not contain entities after the allotted time. Secured documents might be unavailable. You can try to trigger a Sitecore permissions synchronization.";

        LogInfoDocumentsValidation(p_Context.IndexName, p_Context.SourceName, log);
      }
    }

    /// <summary>
    /// Unlike the security wait, a provisioning timeout is fatal and aborts the rebuild with
    /// StopRebuildException.
    /// </summary>
    private void EnsureOrganizationIsProvisioned(RebuildContext p_Context)
    {
      LogInfoDocumentsValidation(p_Context.IndexName, p_Context.SourceName, "Waiting for organization to be provisioned...");

      if (!WaitForOrganizationProvisioning())
      {
        throw new StopRebuildException("The organization provisioning has not completed in the allotted time. Aborting rebuild.");
      }

      LogInfoDocumentsValidation(p_Context.IndexName, p_Context.SourceName, "Organization is provisioned.");
    }

    /// <summary>
    /// Checks once right away, then sleeps and re-checks until provisioning is done or the timeout
    /// elapses. Example: with a 5-second interval and a 60-second timeout, and fast checks, there
    /// are up to 12 sleeps and 13 checks before false is returned. The calling thread is blocked
    /// throughout.
    /// </summary>
    private bool WaitForOrganizationProvisioning()
    {
      var requestStartTime = DateTime.UtcNow;

      // Wait for organization provisioning to be completed or until timeout is reached.
      bool isOrganizationInitialProvisioningDone = IsOrganizationInitialProvisioningDone();
      // The timeout is tested only before each sleep, so the last check can land up to one
      // interval after the timeout.
      while (!isOrganizationInitialProvisioningDone && IndexingOrganizationProvisioningHasNotReachedTimeout(requestStartTime))
      {
        Thread.Sleep(m_AldevelSettings.IndexingOrganizationProvisioningPollingInterval);
        isOrganizationInitialProvisioningDone = IsOrganizationInitialProvisioningDone();
      }

      return isOrganizationInitialProvisioningDone;
    }

    /// <summary>
    /// Any exception from the handler, including during polling, is wrapped in StopRebuildException
    /// so the rebuild aborts instead of retrying.
    /// </summary>
    private bool IsOrganizationInitialProvisioningDone()
    {
      try
      {
        return m_CloudPlatformOrganizationHandler.IsOrganizationInitialProvisioningDone();
      }
      catch (Exception exception)
      {
        throw new StopRebuildException("An error occurred while validating organization provisioning status.", exception);
      }
    }

    /// <summary>
    /// Strict comparison: an elapsed time exactly equal to the timeout counts as reached.
    /// </summary>
    private bool IndexingOrganizationProvisioningHasNotReachedTimeout(DateTime p_StartTime)
    {
      return DateTime.UtcNow - p_StartTime < m_AldevelSettings.IndexingOrganizationProvisioningPollingTimeout;
    }

    /// <summary>
    /// Every message goes to the log and is reported under the SystemCheck phase with Success
    /// status, including the message saying the security provider still has no entities.
    /// </summary>
    private void LogInfoDocumentsValidation(string p_IndexName, string p_SourceName, string p_Message)
    {
      s_Logger.Info(LoggerUtilities.FormatRebuildTaskMessage(p_SourceName, p_Message));
      m_RebuildStatusReporter.ReportRebuildStatusUpdate(p_IndexName, RebuildPhase.SystemCheck, RebuildPhaseStatus.Success, p_Message);
    }
  }
}
