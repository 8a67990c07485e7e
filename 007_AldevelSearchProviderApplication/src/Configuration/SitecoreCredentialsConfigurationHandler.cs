/*
 * Stores the Sitecore username and password under defaultIndexConfiguration and encrypts the
 * password on write. Both element paths share one prefix built in the constructor. ReadFileContent
 * returns both texts trimmed, and UpdateFileContent writes them back through UpdateOrCreateNode.
 */
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Security;
using Aldevel.Framework.Xml;

namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>
  /// Class that handles reading and patching the Aldevel.SearchProvider.Security.SitecoreCredentials.config file.
  /// </summary>
  public class SitecoreCredentialsConfigurationHandler : ConfigurationFileHandler<SitecoreCredentialsConfigurationValues>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly XmlElementPath m_SitecorePasswordElementPath;
    private readonly XmlElementPath m_SitecoreUsernameElementPath;
    /// <summary>
    /// Applied only to the password on update; the username is stored as given.
    /// </summary>
    private readonly IConfigurationValueEncrypter m_ConfigurationValueEncrypter;

    /// <summary>
    /// Convenience constructor that supplies the default encrypter and features resolver.
    /// </summary>
    public SitecoreCredentialsConfigurationHandler(string p_ConfigurationFilePath)
      : this(p_ConfigurationFilePath, new ConfigurationValueEncrypter(), new SitecoreFeaturesResolver())
    {
    }

    public SitecoreCredentialsConfigurationHandler(string p_ConfigurationFilePath, IConfigurationValueEncrypter p_ConfigurationValueEncrypter, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver)
      : base(p_ConfigurationFilePath, p_SitecoreFeaturesResolver)
    {
      // Checked after the base constructor, which has already required a non-empty file path.
      Precondition.NotNull(p_ConfigurationValueEncrypter, () => p_ConfigurationValueEncrypter);

      m_ConfigurationValueEncrypter = p_ConfigurationValueEncrypter;

      var baseElement = new XmlElementPath();
      baseElement.Add("configuration");
      baseElement.Add("sitecore");
      baseElement.Add("aldevel");
      baseElement.Add("defaultIndexConfiguration");

      // Both paths start from the same prefix, so the two elements sit side by side under
      // defaultIndexConfiguration.
      m_SitecorePasswordElementPath = new XmlElementPath(baseElement);
      m_SitecorePasswordElementPath.Add("sitecorePassword");

      m_SitecoreUsernameElementPath = new XmlElementPath(baseElement);
      m_SitecoreUsernameElementPath.Add("sitecoreUsername");
    }

    protected override SitecoreCredentialsConfigurationValues ReadFileContent(XmlDocument p_FileContent)
    {
      s_Logger.TraceEntering("ReadFileContent");

      var sitecoreCredentialsValues = new SitecoreCredentialsConfigurationValues();

      // Without a document both properties stay null, meaning no value was found.
      if (p_FileContent != null)
      {
        // The password is returned as stored, trimmed but not decrypted, so a value written by
        // UpdateFileContent comes back in its encrypted form.
        sitecoreCredentialsValues.SitecorePassword = AldevelIndexConfigurationUtilities.TrimValue(p_FileContent.GetNodeInnerText(m_SitecorePasswordElementPath));
        sitecoreCredentialsValues.SitecoreUsername = AldevelIndexConfigurationUtilities.TrimValue(p_FileContent.GetNodeInnerText(m_SitecoreUsernameElementPath));
      }

      s_Logger.TraceExiting("ReadFileContent");

      return sitecoreCredentialsValues;
    }

    protected override void UpdateFileContent(XmlDocument p_FileContent, SitecoreCredentialsConfigurationValues p_Values)
    {
      s_Logger.TraceEntering("UpdateFileContent");

      Precondition.NotNull(p_FileContent, () => p_FileContent);
      Precondition.NotNull(p_Values, () => p_Values);

      // Only the values object is checked above; the password goes straight to Encrypt, and the
      // encrypted result, not the plain text, is what goes into the file.
      p_FileContent.UpdateOrCreateNode(m_SitecorePasswordElementPath, m_ConfigurationValueEncrypter.Encrypt(p_Values.SitecorePassword));
      p_FileContent.UpdateOrCreateNode(m_SitecoreUsernameElementPath, p_Values.SitecoreUsername);

      s_Logger.TraceExiting("UpdateFileContent");
    }
  }
}
