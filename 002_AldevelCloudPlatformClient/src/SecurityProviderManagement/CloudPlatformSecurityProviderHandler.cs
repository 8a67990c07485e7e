/*
 * Keeps the platform's security providers in line with what the connector expects. It builds an
 * EXPANDED provider that cascades to the email provider, compares it with the provider whose name
 * was last recorded in the index database properties, and then creates, recreates or updates it
 * through the cloud platform client. Reads of existing providers go through a resource cache
 * obtained from the factory on every call. Writes, deletions and entity statistics go straight to
 * the client. It also deletes active directory providers that no provider cascades to, and can
 * poll a provider until it reports entities or a configured timeout passes.
 */
using Aldevel.CloudPlatformClient.Cache;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using System;
using System.Reflection;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Utils;
using Aldevel.CloudPlatformClientBase.CloudObjects;

namespace Aldevel.CloudPlatformClient.SecurityProviderManagement
{
  public class CloudPlatformSecurityProviderHandler : ICloudPlatformSecurityProviderHandler
  {
    #region Attributes

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ICloudPlatformClient m_CloudPlatformClient;
    private readonly IIndexDatabaseProperties m_IndexDatabaseProperties;
    private readonly IResourceCacheFactory m_ResourceCacheFactory;
    private readonly IAldevelSettings m_AldevelSettings;
    /// <summary>
    /// Assigned only when ShouldUpdateSecurityProviderConfig finds the recorded provider under
    /// another name with the same type; within this class it is used only to log that old name.
    /// </summary>
    private string m_OldSecurityProviderName;

    #endregion Attributes

    #region Constructors

    /// <summary>
    /// Public constructor that fills in a default ResourceCacheFactory and settings read through a
    /// SettingsWrapper.
    /// </summary>
    public CloudPlatformSecurityProviderHandler(ICloudPlatformClient p_CloudPlatformClient, IIndexDatabaseProperties p_IndexDatabaseProperties) : this(p_CloudPlatformClient, p_IndexDatabaseProperties, new ResourceCacheFactory(), new AldevelSettings(new SettingsWrapper()))
    {
    }

    /// <remarks>
    /// Exposed for unit testing.
    /// </remarks>
    internal CloudPlatformSecurityProviderHandler(ICloudPlatformClient p_CloudPlatformClient, IIndexDatabaseProperties p_IndexDatabaseProperties, IResourceCacheFactory p_ResourceCacheFactory, IAldevelSettings p_AldevelSettings)
    {
      // All four collaborators are required because later methods use them without further null
      // checks.
      Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
      Precondition.NotNull(p_IndexDatabaseProperties, () => p_IndexDatabaseProperties);
      Precondition.NotNull(p_ResourceCacheFactory, () => p_ResourceCacheFactory);
      Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);

      m_CloudPlatformClient = p_CloudPlatformClient;
      m_IndexDatabaseProperties = p_IndexDatabaseProperties;
      m_ResourceCacheFactory = p_ResourceCacheFactory;
      m_AldevelSettings = p_AldevelSettings;
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Deletes only providers of type ACTIVE_DIRECTORY, and only those that no listed provider
    /// names as its cascading provider.
    /// </summary>
    public void CleanUpUnusedSecurityProviders()
    {
      s_Logger.TraceEntering("CleanUpUnusedSecurityProviders");

      IEnumerable<SecurityProviderConfig> securityProviders = GetSecurityProviders();
      // Collects the cascading target names of every provider whose cascading name is non-empty.
      // The set uses the default case-sensitive comparison, while the type test below ignores
      // case.
      HashSet<string> cascadingSecurityProvidersUsed = new HashSet<string>(securityProviders.Where(HasCascadingSecurityProvider).Select(securityProvider => securityProvider.SecurityProviders.CascadingSecurityProvider.Name));

      // If the security provider is an active directory one and it's not present in the list of the cascading security providers used, it can be deleted
      foreach (var securityProvider in securityProviders)
      {
        // Example: providers A (EXPANDED, cascading to AD1), AD1 and AD2 (both ACTIVE_DIRECTORY)
        // give the set {AD1}, so only AD2 is deleted.
        if (StringUtilities.EqualsIgnoreCase(securityProvider.Type, "ACTIVE_DIRECTORY") && !cascadingSecurityProvidersUsed.Contains(securityProvider.Name))
        {
          DeleteUnusedSecurityProvider(securityProvider);
        }
      }

      s_Logger.TraceExiting("CleanUpUnusedSecurityProviders");
    }

    public bool IsSecurityProviderPresent(string p_SecurityProviderName, string p_SecurityProviderType)
    {
      s_Logger.TraceEntering("IsSecurityProviderPresent");
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);
      Precondition.NotEmpty(p_SecurityProviderType, () => p_SecurityProviderType);

      // Both name and type must match, ignoring case. The list comes from the resource cache
      // rather than a direct platform query.
      bool isSecurityProviderPresent = GetSecurityProviders().Any(securityProvider => StringUtilities.EqualsIgnoreCase(securityProvider.Name, p_SecurityProviderName) && StringUtilities.EqualsIgnoreCase(securityProvider.Type, p_SecurityProviderType));

      s_Logger.TraceExiting("IsSecurityProviderPresent");
      return isSecurityProviderPresent;
    }

    public void ForceUpdateSecurityProvider(string p_SecurityProviderName)
    {
      s_Logger.TraceEntering("ForceUpdateSecurityProvider");
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      SitecoreSecurityProviderConfig securityProviderConfig = BuildSecurityProviderFromConfig(p_SecurityProviderName);

      // Passing true skips the comparison with the recorded provider, so the client update is
      // always sent.
      UpdateSecurityProviderConfig(securityProviderConfig, true);

      s_Logger.TraceExiting("ForceUpdateSecurityProvider");
    }

    public void UpdateSecurityProvider(string p_SecurityProviderName)
    {
      s_Logger.TraceEntering("UpdateSecurityProvider");
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      SitecoreSecurityProviderConfig securityProviderConfig = BuildSecurityProviderFromConfig(p_SecurityProviderName);

      // Passing false sends the update only if ShouldUpdateSecurityProviderConfig reports a
      // missing, renamed or changed provider.
      UpdateSecurityProviderConfig(securityProviderConfig, false);

      s_Logger.TraceExiting("UpdateSecurityProvider");
    }

    /// <summary>
    /// Returns true as soon as the provider's statistics show at least one entity. Returns false if
    /// none appear before PermissionsExpansionValidationTimeout has elapsed since the first check.
    /// </summary>
    public bool WaitForEntitiesInSecurityProvider(string p_SecurityProviderName)
    {
      s_Logger.TraceEntering("WaitForEntitiesInSecurityProvider");
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      DateTime startTime = DateTime.UtcNow;

      // The first check runs before any timeout test, so a zero timeout still queries once.
      bool hasEntities = HasEntityInSecurityProvider(p_SecurityProviderName);

      // Example: with a 10 s timeout and a 2 s interval, and instant checks, it queries at 0, 2,
      // 4, 6, 8 and 10 s. Because the timeout is tested before sleeping, the last check can land
      // one interval past the timeout.
      while (!hasEntities && PermissionsExpansionValidationHasNotReachedTimeout(startTime))
      {
        Thread.Sleep(m_AldevelSettings.PermissionsExpansionValidationInterval);
        hasEntities = HasEntityInSecurityProvider(p_SecurityProviderName);
      }

      s_Logger.TraceExiting("WaitForEntitiesInSecurityProvider");
      return hasEntities;
    }

    #endregion Public Methods

    #region Private Methods

    private bool PermissionsExpansionValidationHasNotReachedTimeout(DateTime p_StartTime)
    {
      // Uses UTC on both sides so that local clock offset changes do not shift the elapsed time.
      return DateTime.UtcNow - p_StartTime < m_AldevelSettings.PermissionsExpansionValidationTimeout;
    }

    /// <summary>
    /// Only the name comes from the argument. Type EXPANDED and the cascade to "Email Security
    /// Provider" of type EMAIL are fixed, so every provider built here has the same shape.
    /// </summary>
    private SitecoreSecurityProviderConfig BuildSecurityProviderFromConfig(string p_SecurityProviderName)
    {
      SitecoreSecurityProviderConfig securityProviderConfig = new SitecoreSecurityProviderConfig
      {
        Type = "EXPANDED",
        Name = p_SecurityProviderName,
        SecurityProviders = new CascadingSecurityProviders(new CascadingSecurityProviderConfig("Email Security Provider", "EMAIL"))
      };

      return securityProviderConfig;
    }

    private void DeleteUnusedSecurityProvider(SecurityProviderConfig p_SecurityProvider)
    {
      s_Logger.Info("Deleting unused security provider '{0}'.", p_SecurityProvider.Name);

      m_CloudPlatformClient.DeleteSecurityProvider(p_SecurityProvider.Name);
    }

    private SitecoreSecurityProviderConfig GetSecurityProviderConfigFromPlatform()
    {
      // The provider name is taken from the index database properties, not from the config being
      // pushed, so the comparison is against whichever provider was last recorded there.
      string securityProviderName = m_IndexDatabaseProperties.GetStringValue("lastUpdatedSecurityProvider");
      SitecoreSecurityProviderConfig securityProviderConfig = null;

      // With no recorded name this stays null, and ShouldUpdateSecurityProviderConfig then treats
      // the provider as one to create.
      if (!string.IsNullOrEmpty(securityProviderName))
      {
        securityProviderConfig = GetSecurityProvider<SitecoreSecurityProviderConfig>(securityProviderName);
      }

      return securityProviderConfig;
    }

    private T GetSecurityProvider<T>(string p_SecurityProviderName) where T : SecurityProviderConfig
    {
      return GetResourceCache().GetSecurityProvider<T>(p_SecurityProviderName);
    }

    private IEnumerable<SecurityProviderConfig> GetSecurityProviders()
    {
      return GetResourceCache().GetSecurityProviders();
    }

    private IResourceCache GetResourceCache()
    {
      return m_ResourceCacheFactory.GetResourceCache(m_CloudPlatformClient);
    }

    private bool HasCascadingSecurityProvider(SecurityProviderConfig p_SecurityProviderConfig)
    {
      // A non-empty cascading name counts as having one. The code dereferences SecurityProviders
      // and CascadingSecurityProvider without null checks.
      return !string.IsNullOrEmpty(p_SecurityProviderConfig.SecurityProviders.CascadingSecurityProvider.Name);
    }

    private void UpdateSecurityProviderConfig(SitecoreSecurityProviderConfig p_SitecoreSecurityProviderConfig, bool p_ForceUpdate)
    {
      // The || short-circuits, so a forced update never reads the index properties or the cache.
      if (p_ForceUpdate || ShouldUpdateSecurityProviderConfig(p_SitecoreSecurityProviderConfig))
      {
        // The same client call serves create, recreate and update alike; only the logged message
        // differs.
        m_CloudPlatformClient.UpdateSecurityProvider(p_SitecoreSecurityProviderConfig);
      }
    }

    /// <summary>
    /// Decides in order: no recorded provider means create; the same type under a different name
    /// means recreate; otherwise any difference by Equals means update. With no difference it
    /// returns false.
    /// </summary>
    private bool ShouldUpdateSecurityProviderConfig(SitecoreSecurityProviderConfig p_SitecoreSecurityProviderConfig)
    {
      SitecoreSecurityProviderConfig platformSecurityProviderConfig = GetSecurityProviderConfigFromPlatform();
      bool shouldUpdateSecurityProviderConfig = false;

      if (platformSecurityProviderConfig == null)
      {
        shouldUpdateSecurityProviderConfig = true;

        s_Logger.Info("The security provider: {0} does not exist and will be created.", p_SitecoreSecurityProviderConfig.Name);
      }
      else if (MustRecreateSecurityProvider(platformSecurityProviderConfig, p_SitecoreSecurityProviderConfig))
      {
        shouldUpdateSecurityProviderConfig = true;
        m_OldSecurityProviderName = platformSecurityProviderConfig.Name;

        s_Logger.Info("Security provider: {0} has changed name to {1}. It will be recreated.", m_OldSecurityProviderName, p_SitecoreSecurityProviderConfig.Name);
      }
      else if (!platformSecurityProviderConfig.Equals(p_SitecoreSecurityProviderConfig))
      {
        shouldUpdateSecurityProviderConfig = true;

        s_Logger.Info("Security provider configuration: {0} has changed. It will be updated.", p_SitecoreSecurityProviderConfig.Name);
      }

      return shouldUpdateSecurityProviderConfig;
    }

    private bool MustRecreateSecurityProvider(SitecoreSecurityProviderConfig p_PlatformSecurityProviderConfig, SitecoreSecurityProviderConfig p_SitecoreSecurityProviderConfig)
    {
      // Example: recorded "SP_old" and new "SP_new", both EXPANDED, returns true. The name test
      // uses ordinal, case-sensitive !=, so "sp" against "SP" also counts as renamed. A different
      // type falls through to the Equals check.
      return (p_PlatformSecurityProviderConfig.Name != p_SitecoreSecurityProviderConfig.Name) && (p_PlatformSecurityProviderConfig.Type == p_SitecoreSecurityProviderConfig.Type);
    }

    private bool HasEntityInSecurityProvider(string p_SecurityProviderName)
    {
      SecurityProviderStatistics statistics = m_CloudPlatformClient.GetSecurityProviderStatistics(p_SecurityProviderName);

      // A null statistics result is treated as having no entities, so the wait loop keeps polling.
      return statistics != null && statistics.TotalNumberOfEntities > 0;
    }
    #endregion Private Methods
  }
}
