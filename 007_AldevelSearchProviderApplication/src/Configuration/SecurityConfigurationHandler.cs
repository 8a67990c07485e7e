/*
 * Reads and writes the flag that controls whether index permissions are enforced. The flag is
 * stored as the text of the indexPermissions element under
 * defaultIndexConfiguration/securityConfiguration.
 */
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Xml;

namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>
  /// Class that handles reading and patching the Aldevel.SearchProvider.Security.config file that specifies how security is enabled or disabled.
  /// </summary>
  public class SecurityConfigurationHandler : ConfigurationFileHandler<SecurityConfigurationValues>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Element path to indexPermissions, whose inner text holds the boolean.
    /// </summary>
    private readonly XmlElementPath m_IsSecurityPermissionEnabled;

    public SecurityConfigurationHandler(string p_ConfigurationFilePath, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver)
      : base(p_ConfigurationFilePath, p_SitecoreFeaturesResolver)
    {
      var baseElement = new XmlElementPath();
      baseElement.Add("configuration");
      baseElement.Add("sitecore");
      baseElement.Add("aldevel");
      baseElement.Add("defaultIndexConfiguration");
      baseElement.Add("securityConfiguration");

      m_IsSecurityPermissionEnabled = new XmlElementPath(baseElement);
      m_IsSecurityPermissionEnabled.Add("indexPermissions");
    }

    protected override SecurityConfigurationValues ReadFileContent(XmlDocument p_FileContent)
    {
      s_Logger.TraceEntering("ReadFileContent");

      // Starts at false, so a missing document also reads as disabled.
      var securityConfigurationValues = new SecurityConfigurationValues();

      bool value;
      // bool.TryParse accepts True or False in any letter case; missing or empty text, or other
      // text such as yes, fails to parse and leaves IsSecureIndexingEnabled at false.
      if (p_FileContent != null && bool.TryParse(AldevelIndexConfigurationUtilities.TrimValue(p_FileContent.GetNodeInnerText(m_IsSecurityPermissionEnabled)), out value))
      {
        securityConfigurationValues.IsSecureIndexingEnabled = value;
      }

      s_Logger.TraceExiting("ReadFileContent");

      return securityConfigurationValues;
    }

    protected override void UpdateFileContent(XmlDocument p_FileContent, SecurityConfigurationValues p_Values)
    {
      s_Logger.TraceEntering("UpdateFileContent");

      Precondition.NotNull(p_FileContent, () => p_FileContent);
      Precondition.NotNull(p_Values, () => p_Values);

      // bool.ToString() writes True or False, which the TryParse in ReadFileContent reads back, so
      // a value written as true is read back as true.
      p_FileContent.UpdateOrCreateNode(m_IsSecurityPermissionEnabled, p_Values.IsSecureIndexingEnabled.ToString());

      s_Logger.TraceExiting("UpdateFileContent");
    }
  }
}
