/*
 * Creates, updates, checks and deletes a content source on the cloud platform so that it
 * references the expected security provider. Each public method fetches the source by name from
 * the platform client and treats null as absent. It builds the desired configuration in memory and
 * compares the two only by their security provider references. When no provider name is given, the
 * desired source falls back to the email security provider with shared visibility.
 */
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using System.Linq;
using System.Reflection;

namespace Aldevel.CloudPlatformClient.SourceManagement
{
  public class CloudPlatformSourceHandler : ICloudPlatformSourceHandler
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ICloudPlatformClient m_PlatformClient;

    public CloudPlatformSourceHandler(ICloudPlatformClient p_CloudPlatformClient)
    {
      Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);

      m_PlatformClient = p_CloudPlatformClient;
    }

    /// <summary>
    /// Returns false when the source does not exist on the platform; a missing source is not
    /// reported as outdated.
    /// </summary>
    public bool IsSourceOutdated(string p_SourceName, string p_SecurityProviderName)
    {
      s_Logger.TraceEntering("IsSourceOutdated");
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      bool sourceIsOutdated = false;
      CloudSourceConfig platformSourceConfig;

      if (TryGetSource(p_SourceName, out platformSourceConfig))
      {
        CloudSourceConfig indexSourceConfig = GetSourceConfig(p_SourceName, p_SecurityProviderName);
        // The platform config goes in the first argument and the freshly built one in the second,
        // matching how UpdateSource calls it.
        sourceIsOutdated = ShouldUpdateSource(platformSourceConfig, indexSourceConfig);
      }

      s_Logger.TraceExiting("IsSourceOutdated");
      return sourceIsOutdated;
    }

    public bool IsSourceUsingSecurityProvider(string p_SourceName, string p_SecurityProviderName)
    {
      s_Logger.TraceEntering("IsSourceUsingSecurityProvider");
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      bool sourceIsUsingSecurityProvider = false;
      CloudSourceConfig sourceConfig;

      // Membership test is an exact, case-sensitive List.Contains on the platform source's
      // references.
      if (TryGetSource(p_SourceName, out sourceConfig))
      {
        sourceIsUsingSecurityProvider = SourceContainsSecurityProvider(sourceConfig, p_SecurityProviderName);
      }

      s_Logger.TraceExiting("IsSourceUsingSecurityProvider");
      return sourceIsUsingSecurityProvider;
    }

    /// <summary>
    /// The provider name has no precondition here, so null or empty is allowed and selects the
    /// email provider fallback in GetSourceConfig.
    /// </summary>
    public void UpdateSource(string p_SourceName, string p_SecurityProviderName)
    {
      s_Logger.TraceEntering("UpdateSource");
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);

      CloudSourceConfig sourceConfig = GetSourceConfig(p_SourceName, p_SecurityProviderName);
      CloudSourceConfig oldSourceConfig;

      if (!TryGetSource(p_SourceName, out oldSourceConfig))
      {
        s_Logger.Info("The source: {0} does not exist and will be created.", p_SourceName);
        m_PlatformClient.AddSource(sourceConfig);
      }
      else if (ShouldUpdateSource(oldSourceConfig, sourceConfig))
      {
        s_Logger.Info("Source configuration: {0} has changed. It will be updated.", p_SourceName);
        // The desired settings are merged into the fetched platform object, and that object is
        // sent back rather than the freshly built one.
        oldSourceConfig.MergeWith(sourceConfig);
        m_PlatformClient.UpdateSource(oldSourceConfig);
      }

      s_Logger.TraceExiting("UpdateSource");
    }

    public void DeleteSource(string p_SourceName)
    {
      s_Logger.TraceEntering("DeleteSource");
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);

      CloudSourceConfig oldSourceConfig;

      if (!TryGetSource(p_SourceName, out oldSourceConfig))
      {
        s_Logger.Info("The source: {0} does not exist and cannot be deleted.", p_SourceName);
      }
      else
      {
        // Deletion uses the Id of the fetched source, so the name is only used for the lookup.
        m_PlatformClient.DeleteSource(oldSourceConfig.Id);
        s_Logger.Info("The source: {0} has been deleted.", p_SourceName);
      }

      s_Logger.TraceExiting("DeleteSource");
    }

    private CloudSourceConfig GetSourceConfig(string p_SourceName, string p_SecurityProviderName)
    {
      CloudSourceConfig sourceConfig = new CloudSourceConfig { Name = p_SourceName };

      if (!string.IsNullOrEmpty(p_SecurityProviderName))
      {
        // With a name, only that provider is referenced and visibility is left unset.
        sourceConfig.SecurityProviderReferences = new System.Collections.Generic.List<string> { p_SecurityProviderName };
      }
      else
      {
        sourceConfig.SecurityProviderReferences = new System.Collections.Generic.List<string> { "Email Security Provider" };
        // The fallback sets SHARED visibility, which ShouldUpdateSource never compares.
        sourceConfig.SourceVisibility = "SHARED";
      }

      return sourceConfig;
    }

    private bool TryGetSource(string p_SourceName, out CloudSourceConfig p_SourceConfig)
    {
      p_SourceConfig = m_PlatformClient.GetSource(p_SourceName);

      return p_SourceConfig != null;
    }

    /// <summary>
    /// Example: platform refs ["Email Security Provider"] and desired ["SP1"] have equal counts,
    /// but "SP1" is not contained, so the result is true.
    /// </summary>
    private bool ShouldUpdateSource(CloudSourceConfig p_IndexSourceConfig, CloudSourceConfig p_SourceConfig)
    {
      bool hasSecurityProviderReferencesChanged = AreSecurityProviderReferencesDifferent(p_IndexSourceConfig, p_SourceConfig);
      // Only the first desired reference is looked up; any later references are covered only by
      // the count check.
      bool securityProviderSecurityProviderChanged = (p_SourceConfig.SecurityProviderReferences.Count > 0) && !SourceContainsSecurityProvider(p_IndexSourceConfig, p_SourceConfig.SecurityProviderReferences.First());

      return hasSecurityProviderReferencesChanged || securityProviderSecurityProviderChanged;
    }

    private bool AreSecurityProviderReferencesDifferent(CloudSourceConfig p_IndexSourceConfig, CloudSourceConfig p_SourceConfig)
    {
      return p_IndexSourceConfig.SecurityProviderReferences.Count != p_SourceConfig.SecurityProviderReferences.Count;
    }

    private bool SourceContainsSecurityProvider(CloudSourceConfig p_SourceConfig, string p_SecurityProviderName)
    {
      return p_SourceConfig.SecurityProviderReferences.Contains(p_SecurityProviderName);
    }
  }
}
