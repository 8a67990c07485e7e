/*
 * Keeps the username and password stored in index database properties in line with the configured
 * credentials. VerifyUserIdentity reads the stored pair. If either value is empty, it writes the
 * configured pair directly. Otherwise, when CredentialsHasChanged reports a difference, it first
 * pushes the configured pair through the index communication and then stores it. The two handled
 * service exceptions are logged and swallowed, leaving the stored properties unchanged. Stored
 * passwords are always written as hashes.
 */
namespace Aldevel.SearchProvider
{
  using Aldevel.AbstractLayer.Communication.Index;
  using Aldevel.Framework.Configuration;
  using Aldevel.Framework.Databases;
  using Aldevel.Framework.Log;
  using Aldevel.Framework.Security;
  using System;

  public class ProviderIndexUserIdentityHelper : IProviderIndexUserIdentityHelper
  {
    private readonly IIndexCommunication m_IndexCommunication;
    private readonly IStringHasher m_StringHasher;
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Uses a new StringHasher; the internal overload accepts any IStringHasher implementation.
    /// </summary>
    public ProviderIndexUserIdentityHelper(IIndexCommunication p_IndexCommunication)
      : this(p_IndexCommunication, new StringHasher())
    {
    }

    internal ProviderIndexUserIdentityHelper(IIndexCommunication p_IndexCommunication, IStringHasher p_StringHasher)
    {
      Framework.CNL.Precondition.NotNull(p_IndexCommunication, () => p_IndexCommunication);
      Framework.CNL.Precondition.NotNull(p_StringHasher, () => p_StringHasher);

      m_IndexCommunication = p_IndexCommunication;
      m_StringHasher = p_StringHasher;
    }

    public void VerifyUserIdentity(IIndexDatabaseProperties p_IndexDatabaseProperties, AldevelIndexConfiguration p_Configuration)
    {
      Framework.CNL.Precondition.NotNull(p_IndexDatabaseProperties, () => p_IndexDatabaseProperties);
      Framework.CNL.Precondition.NotNull(p_Configuration, () => p_Configuration);
      Framework.CNL.Precondition.NotNull(p_Configuration.SecurityConfiguration, () => p_Configuration.SecurityConfiguration);

      // With this flag set, neither the stored properties nor the remote identity is touched.
      if (p_Configuration.SecurityConfiguration.SkipSitecoreCredentialsUpdate)
      {
        s_Logger.Debug("The update of the Sitecore credentials in CES is disabled.");
        return;
      }

      string propertiesUserName = p_IndexDatabaseProperties.GetStringValue("sitecoreUsername");
      string propertiesPassword = p_IndexDatabaseProperties.GetStringValue("sitecorePassword");

      // An empty stored value stores the configured pair without calling ForceUserIdentityUpdate.
      if (String.IsNullOrEmpty(propertiesUserName) || String.IsNullOrEmpty(propertiesPassword))
      {
        UpdateIndexDatabaseProperties(p_IndexDatabaseProperties, p_Configuration.SitecoreUsername, p_Configuration.SitecorePassword);
        return;
      }

      if (CredentialsHasChanged(p_Configuration, propertiesUserName, propertiesPassword))
      {
        try
        {
          // The remote update runs before storing, so if it throws, the old values stay stored and
          // the next call compares again.
          m_IndexCommunication.ForceUserIdentityUpdate(p_Configuration.SitecoreUsername, p_Configuration.SitecorePassword);
          UpdateIndexDatabaseProperties(p_IndexDatabaseProperties, p_Configuration.SitecoreUsername, p_Configuration.SitecorePassword);
        }
        catch (System.ServiceModel.FaultException e)
        {
          s_Logger.Error(@"An error occurred while trying to update the user identity. It probably doesn't exist in CES yet.", e);
        }
        catch (System.ServiceModel.EndpointNotFoundException e)
        {
          s_Logger.Error(@"An error occurred while trying to update the user identity. CES or the AdminService seems to be down.", e);
        }
      }
    }

    private bool CredentialsHasChanged(AldevelIndexConfiguration p_Configuration, string p_PropertiesUserName, string p_PropertiesPassword)
    {
      // Username comparison ignores case. The password counts as unchanged if it equals the stored
      // value ignoring case or verifies against the stored hash. Example: stored "Admin" with a
      // hash of "pw", configured "admin"/"pw", gives false.
      return !p_PropertiesUserName.Equals(p_Configuration.SitecoreUsername, StringComparison.OrdinalIgnoreCase)
        || (!p_PropertiesPassword.Equals(p_Configuration.SitecorePassword, StringComparison.OrdinalIgnoreCase) && !m_StringHasher.Verify(p_Configuration.SitecorePassword, p_PropertiesPassword));
    }

    private void UpdateIndexDatabaseProperties(IIndexDatabaseProperties p_IndexDatabaseProperties, string p_SitecoreUserName, string p_SitecorePassword)
    {
      p_IndexDatabaseProperties.SetStringValue("sitecoreUsername", p_SitecoreUserName);
      // Only the hash is stored, so later comparisons usually depend on Verify.
      p_IndexDatabaseProperties.SetStringValue("sitecorePassword", m_StringHasher.Hash(p_SitecorePassword));
    }
  }
}
