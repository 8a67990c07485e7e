/*
 * Maps the three admin service settings between an XML configuration document and an
 * AdminServiceConfigurationValues object. The constructor builds three element paths that share
 * one prefix under
 * configuration/sitecore/aldevel/defaultIndexConfiguration/adminServiceConfiguration. The base
 * class hands the loaded document to ReadFileContent, which pulls the inner text at each path, and
 * to UpdateFileContent, which writes each value back and creates missing nodes. Only writing
 * involves the encrypter: a non-empty password is encrypted before it is stored, and reading
 * returns the stored text unchanged.
 */
using System;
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
  /// Plain carrier for the three settings; a property stays null when nothing was read for it.
  /// </summary>
  public class AdminServiceConfigurationValues
  {
    #region Properties
    public string Username { get; set; }
    public string Password { get; set; }
    public string AdminServiceUri { get; set; }
    #endregion
  }

  /// <summary>
  /// Reads and writes the admin service username, password and URI under
  /// configuration/sitecore/aldevel/defaultIndexConfiguration/adminServiceConfiguration.
  /// </summary>
  public class AdminServiceConfigurationHandler : ConfigurationFileHandler<AdminServiceConfigurationValues>
  {
    #region Private Members
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Used only in UpdateFileContent, to turn a non-empty password into its stored form.
    /// </summary>
    private readonly IConfigurationValueEncrypter m_ConfigurationValueEncrypter;

    private readonly XmlElementPath m_UsernameElementPath;

    private readonly XmlElementPath m_PasswordElementPath;

    private readonly XmlElementPath m_AdminServiceUriElementPath;
    #endregion

    #region Constructor
    /// <summary>
    /// Wires the default encrypter and features resolver; the other constructor takes them so
    /// callers can substitute their own.
    /// </summary>
    public AdminServiceConfigurationHandler(String p_ConfigurationFilePath)
      : this(p_ConfigurationFilePath, new ConfigurationValueEncrypter(), new SitecoreFeaturesResolver())
    { }

    public AdminServiceConfigurationHandler(
      String p_ConfigurationFilePath, IConfigurationValueEncrypter p_ConfigurationValueEncrypter, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver)
      : base(p_ConfigurationFilePath, p_SitecoreFeaturesResolver)
    {
      // The encrypter is required up front because UpdateFileContent calls it without a further
      // check.
      Precondition.NotNull(p_ConfigurationValueEncrypter, () => p_ConfigurationValueEncrypter);
      m_ConfigurationValueEncrypter = p_ConfigurationValueEncrypter;

      // Shared prefix; each leaf path below is built from it and then given its own final element
      // name.
      var defaultIndexConfigurationElementPath = new XmlElementPath();
      defaultIndexConfigurationElementPath.Add("configuration");
      defaultIndexConfigurationElementPath.Add("sitecore");
      defaultIndexConfigurationElementPath.Add("aldevel");
      defaultIndexConfigurationElementPath.Add("defaultIndexConfiguration");
      defaultIndexConfigurationElementPath.Add("adminServiceConfiguration");

      m_UsernameElementPath = new XmlElementPath(defaultIndexConfigurationElementPath);
      m_UsernameElementPath.Add("username");

      m_PasswordElementPath = new XmlElementPath(defaultIndexConfigurationElementPath);
      m_PasswordElementPath.Add("password");

      m_AdminServiceUriElementPath = new XmlElementPath(defaultIndexConfigurationElementPath);
      m_AdminServiceUriElementPath.Add("adminServiceUri");
    }
    #endregion

    #region ConfigurationFileHandler methods

    /// <summary>
    /// A null document is accepted and yields a values object whose three properties are all null.
    /// </summary>
    protected override AdminServiceConfigurationValues ReadFileContent(XmlDocument p_FileContent)
    {
      s_Logger.TraceEntering("ReadFileContent");

      var configurationValues = new AdminServiceConfigurationValues();

      if (p_FileContent != null)
      {
        // Username and password go through TrimValue, but the admin service URI is taken as
        // stored, untrimmed.
        configurationValues.Username = AldevelIndexConfigurationUtilities.TrimValue(p_FileContent.GetNodeInnerText(m_UsernameElementPath));
        configurationValues.Password = AldevelIndexConfigurationUtilities.TrimValue(p_FileContent.GetNodeInnerText(m_PasswordElementPath));
        configurationValues.AdminServiceUri = p_FileContent.GetNodeInnerText(m_AdminServiceUriElementPath);
      }

      s_Logger.TraceExiting("ReadFileContent");

      return configurationValues;
    }

    /// <summary>
    /// Both the document and the values are required; each setting is written with
    /// UpdateOrCreateNode, so missing elements are created.
    /// </summary>
    protected override void UpdateFileContent(XmlDocument p_FileContent, AdminServiceConfigurationValues p_Values)
    {
      s_Logger.TraceEntering("UpdateFileContent");

      Precondition.NotNull(p_FileContent, () => p_FileContent);
      Precondition.NotNull(p_Values, () => p_Values);

      p_FileContent.UpdateOrCreateNode(m_UsernameElementPath, p_Values.Username);
      // A null or empty password is written as is (for example "" stays ""); any other value is
      // encrypted first.
      p_FileContent.UpdateOrCreateNode(m_PasswordElementPath,
        string.IsNullOrEmpty(p_Values.Password) ? p_Values.Password : m_ConfigurationValueEncrypter.Encrypt(p_Values.Password));
      p_FileContent.UpdateOrCreateNode(m_AdminServiceUriElementPath, p_Values.AdminServiceUri);

      s_Logger.TraceExiting("UpdateFileContent");
    }
    #endregion
  }
}
