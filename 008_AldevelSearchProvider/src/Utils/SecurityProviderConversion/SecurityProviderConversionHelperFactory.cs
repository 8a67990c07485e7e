/*
 * Keeps one conversion helper per security provider name in static dictionaries that every factory
 * instance shares, and maps each registered index name to its security provider name.
 * RegisterIndex records that mapping, then returns the existing helper or builds a cloud or
 * on-premise one depending on the index's communication. GetSecurityProviderConversionHelper
 * follows index name to provider name to helper, so an index must be registered before it can be
 * looked up. Both dictionaries are created lazily under their own locks and can be replaced with
 * empty ones by ResetHelperContainer.
 */
using System.Collections.Concurrent;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Exceptions;

namespace Aldevel.SearchProvider.Utils.SecurityProviderConversion
{
  /// <summary>
  /// Creates and gets <see cref="ISecurityProviderConversionHelper"/> according to index name.
  /// </summary>
  public class SecurityProviderConversionHelperFactory : ISecurityProviderConversionHelperFactory
  {
    /// <summary>
    /// Keyed by security provider name, so indexes whose names builder yields the same provider
    /// name share one helper.
    /// </summary>
    private static ConcurrentDictionary<string, ISecurityProviderConversionHelper> s_HelpersBySecurityProviderName;
    /// <summary>
    /// Index name to security provider name; a second registration of the same index overwrites its
    /// entry.
    /// </summary>
    private static ConcurrentDictionary<string, string> s_SecurityProviderPerIndex;

    private static readonly object s_HelpersLock = new object();
    private static readonly object s_SecurityProvidersLock = new object();

    private ConcurrentDictionary<string, ISecurityProviderConversionHelper> Helpers
    {
      get
      {
        // Double-checked creation: the inner test stops a thread that waited on the lock from
        // replacing a dictionary another thread just created.
        if (s_HelpersBySecurityProviderName == null)
        {
          lock (s_HelpersLock)
          {
            if (s_HelpersBySecurityProviderName == null)
            {
              SetNewHelpersContainer();
            }
          }
        }

        return s_HelpersBySecurityProviderName;
      }
    }

    private ConcurrentDictionary<string, string> SecurityProviderPerIndex
    {
      get
      {
        if (s_SecurityProviderPerIndex == null)
        {
          lock (s_SecurityProvidersLock)
          {
            if (s_SecurityProviderPerIndex == null)
            {
              SetNewSecurityProviderPerIndexDictionary();
            }
          }
        }

        return s_SecurityProviderPerIndex;
      }
    }

    /// <summary>
    /// Gets or sets the factory used to create the index database properties.
    /// </summary>
    internal static IIndexDatabasePropertiesFactory IndexDatabasePropertiesFactory { get; set; }

    /// <summary>
    /// Cloud helpers receive this factory when they are built, so replacing it through the internal
    /// setter only affects helpers created afterwards.
    /// </summary>
    static SecurityProviderConversionHelperFactory()
    {
      IndexDatabasePropertiesFactory = new IndexDatabasePropertiesFactory();
    }

    /// <summary>
    /// Register an index name and its <see cref="ISecurityProviderConversionHelper"/>.
    /// </summary>
    /// <param name="p_ProviderIndex">The provider index.</param>
    /// <returns><see cref="ISecurityProviderConversionHelper" /> registered.</returns>
    public ISecurityProviderConversionHelper RegisterIndex(IProviderIndex p_ProviderIndex)
    {
      Precondition.NotNull(p_ProviderIndex, () => p_ProviderIndex);

      string indexName = p_ProviderIndex.Name;
      string securityProviderName = p_ProviderIndex.IndexNamesBuilder.BuildSecurityProviderName();

      // Recorded before the helper lookup so the index resolves to this provider name from now on.
      SecurityProviderPerIndex[indexName] = securityProviderName;

      return GetOrCreateConversionHelper(securityProviderName, p_ProviderIndex);
    }

    /// <summary>
    /// Gets a <see cref="ISecurityProviderConversionHelper"/> by index name.
    /// </summary>
    /// <param name="p_IndexName">Name of index.</param>
    /// <returns>Instance of <see cref="ISecurityProviderConversionHelper"/>.</returns>
    /// <exception cref="AldevelSearchProviderException">No SecurityProviderConversionHelper found.</exception>
    public ISecurityProviderConversionHelper GetSecurityProviderConversionHelper(string p_IndexName)
    {
      Precondition.NotEmpty(p_IndexName, () => p_IndexName);

      // Throws when the index was never registered, or after ResetHelperContainer dropped its
      // entry.
      if (!SecurityProviderPerIndex.ContainsKey(p_IndexName))
      {
        throw new AldevelSearchProviderException($"No SecurityProviderConversionHelper found for index: {p_IndexName}");
      }

      string securityProviderName = SecurityProviderPerIndex[p_IndexName];
      if (!Helpers.ContainsKey(securityProviderName))
      {
        throw new AldevelSearchProviderException($"No SecurityProviderConversionHelper found for security provider '{securityProviderName}' associated with index: {p_IndexName}");
      }

      return Helpers[securityProviderName];
    }

    private ISecurityProviderConversionHelper GetOrCreateConversionHelper(string p_SecurityProviderName, IProviderIndex p_ProviderIndex)
    {
      ISecurityProviderConversionHelper helper;
      bool helperFound = Helpers.TryGetValue(p_SecurityProviderName, out helper);

      // An existing helper is replaced when it reports permissions disabled but this index has
      // them enabled. Example: index A registers with IndexPermissions false, then index B with
      // the same provider name and true; the helper is rebuilt from B, and A's lookups then also
      // return B's helper.
      if (!helperFound ||
        (!helper.IsIndexPermissionsEnabled() && IsIndexPermissionsEnabled(p_ProviderIndex)))
      {
        CreateConversionHelper(p_SecurityProviderName, p_ProviderIndex);
      }

      // Read back from the dictionary because CreateConversionHelper stores the new helper there
      // instead of returning it.
      return Helpers[p_SecurityProviderName];
    }

    private void CreateConversionHelper(string p_SecurityProviderName, IProviderIndex p_ProviderIndex)
    {
      ISecurityProviderConversionHelper securityProviderConverter;
      // The cloud helper tracks conversion steps in index database properties; the on-premise
      // helper has fixed answers and no state.
      if (p_ProviderIndex.IndexCommunication.IsCloud)
      {
        securityProviderConverter = new SecurityProviderConversionHelperCloud(p_ProviderIndex, IndexDatabasePropertiesFactory);
      }
      else
      {
        securityProviderConverter = new SecurityProviderConversionHelperOnPrem(p_ProviderIndex);
      }

      Helpers[p_SecurityProviderName] = securityProviderConverter;
    }

    private bool IsIndexPermissionsEnabled(IProviderIndex p_ProviderIndex)
    {
      var indexConfiguration = p_ProviderIndex as IProviderIndexBase;
      var indexCloudConfiguration = indexConfiguration?.Configuration as AldevelIndexConfiguration;

      // Same rule as the helpers use: an index without an Aldevel index configuration counts as
      // having permissions enabled.
      return indexCloudConfiguration == null || indexCloudConfiguration.SecurityConfiguration.IndexPermissions;
    }

    private static void SetNewHelpersContainer()
    {
      s_HelpersBySecurityProviderName = new ConcurrentDictionary<string, ISecurityProviderConversionHelper>();
    }

    private static void SetNewSecurityProviderPerIndexDictionary()
    {
      s_SecurityProviderPerIndex = new ConcurrentDictionary<string, string>();
    }

    /// <summary>
    /// Each dictionary is replaced under the same lock its lazy getter uses, so it cannot race with
    /// that getter's creation.
    /// </summary>
    internal void ResetHelperContainer()
    {
      lock (s_HelpersLock)
      {
        SetNewHelpersContainer();
      }

      lock (s_SecurityProvidersLock)
      {
        SetNewSecurityProviderPerIndexDictionary();
      }
    }
  }
}
