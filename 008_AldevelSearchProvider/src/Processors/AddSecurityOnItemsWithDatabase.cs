/*
 * Adds a read access rule for one configured role account to the permissions of the
 * post-item-processing pipeline's output items. It acts only when permission indexing is enabled
 * in the index configuration and the source item comes from the configured database. The pipeline
 * entry point wraps the args' item and hands it to the overload that checks both conditions. The
 * warning about disabled permission indexing is logged at most once per process, through a static
 * flag shared by all instances.
 */
using Aldevel.AbstractLayer.Security;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Pipelines;
using System.Reflection;

namespace Aldevel.SearchProvider.Processors
{
  public class AddSecurityOnItemsWithDatabase : IProcessor<AldevelPostItemProcessingPipelineArgs>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Set after the first warning, so later calls from this or any other instance stay silent.
    /// </summary>
    private static bool s_PermissionsAreNotIndexedLogged;

    private const string DEFAULT_DOMAIN = "extranet";

    private readonly AldevelIndexConfiguration m_AldevelIndexConfiguration;

    public string Domain { get; set; } = DEFAULT_DOMAIN;   

    public string Identity { get; set; } = @"extranet\anonymous";

    public string Database { get; set; } = "master";

    /// <summary>
    /// Reads the default index configuration; the internal constructor lets a configuration be
    /// supplied directly.
    /// </summary>
    public AddSecurityOnItemsWithDatabase() : this(new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()).GetDefaultConfiguration())
    {
    }

    internal AddSecurityOnItemsWithDatabase(AldevelIndexConfiguration p_AldevelIndexConfiguration)
    {
      Precondition.NotNull(p_AldevelIndexConfiguration, () => p_AldevelIndexConfiguration);

      m_AldevelIndexConfiguration = p_AldevelIndexConfiguration;
    }

    public void Process(AldevelPostItemProcessingPipelineArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      // Without an item there is no database name to compare, so no rule is added.
      if (p_Args.Item != null)
      {
        Process(p_Args, new ItemWrapper(new IndexableWrapper(p_Args.Item)));
      }
    }

    public void Process(AldevelPostItemProcessingPipelineArgs p_Args, IItem p_SitecoreItem)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      // The configuration check runs first, so the once-only warning is logged even when the item
      // would be skipped anyway.
      if (!ArePermissionsIndexed() || !ShouldProcessItem(p_SitecoreItem))
      {
        return;
      }

      // The rule goes on every output item, not only on the one built from p_SitecoreItem.
      p_Args.OutputAldevelItems.ForEach(item =>
      {
        s_Logger.Debug("Adding security for item ID: " + item.UniqueId);
        AddExtranetDeniedToRules(item.Permissions);
      });
    }

    private bool ArePermissionsIndexed()
    {
      var arePermissionsIndexed = m_AldevelIndexConfiguration.SecurityConfiguration.IndexPermissions;

      EnsureWarningPermissionsNotIndexedLoggedOnce(arePermissionsIndexed);

      return arePermissionsIndexed;
    }

    private static void EnsureWarningPermissionsNotIndexedLoggedOnce(bool p_PermissionsIndexed)
    {
      if (!p_PermissionsIndexed && !s_PermissionsAreNotIndexedLogged)
      {
        s_Logger.Warn("The \"{0}\" processor is enabled, but permissions are not indexed. Permissions indexing needs to be enabled to use this processor.", typeof (AddSecurityOnItemsWithDatabase).Name);
        s_PermissionsAreNotIndexedLogged = true;
      }
    }

    private bool ShouldProcessItem(IItem p_SitecoreItem)
    {
      // Database names compare without case: with the default 'master', an item from 'Master' is
      // processed and one from 'web' is skipped.
      return (p_SitecoreItem != null) &&
             (StringUtilities.EqualsIgnoreCase(p_SitecoreItem.DatabaseName, Database));
    }

    private void AddExtranetDeniedToRules(AccessRulesHierarchy p_AccessRules)
    {
      // A new role account is built for each output item from the current Domain and Identity,
      // which default to extranet and extranet\anonymous.
      IndexableAccount account = new IndexableAccount(Domain, Identity, IndexableAccountType.Role);

      p_AccessRules.AddChildRules(new[]
      {
        new IndexableReadAccessRule
        {
          Account = account,
          PermissionType = IndexablePermissionType.Deny,
          PropagationType = IndexablePropagationType.Any,
          SecurityPermission = IndexableSecurityPermission.Allow
        }
      });
    }
  }
}
