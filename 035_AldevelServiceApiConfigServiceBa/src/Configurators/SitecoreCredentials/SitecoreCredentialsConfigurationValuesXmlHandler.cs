/*
 * Maps the credentials to two sibling nodes under
 * configuration/sitecore/aldevel/defaultIndexConfiguration: sitecoreUsername and sitecorePassword.
 * Update encrypts the password through the injected encrypter before writing it. Read returns both
 * node texts trimmed, as stored, so the Password read back is the stored form rather than the
 * plain text that was written. Null values are skipped on update, so one field can change without
 * touching the other.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Security;
using Aldevel.Framework.Xml;
using Aldevel.SearchProvider.Configuration;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.SitecoreCredentials
{
  [ExcludeFromCodeCoverage]
  internal class SitecoreCredentialsConfigurationValuesXmlHandler : IConfigurationValuesXmlHandler<SitecoreCredentialsConfigurationValues>
  {
    #region Logger

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion

    #region Members

    private readonly XmlElementPath m_SitecorePasswordElementPath;
    private readonly XmlElementPath m_SitecoreUsernameElementPath;

    private readonly IConfigurationValueEncrypter m_ConfigurationValueEncrypter;

    #endregion

    #region Constructors

    /// <summary>
    /// Uses the default ConfigurationValueEncrypter. The internal overload lets another encrypter
    /// be supplied.
    /// </summary>
    public SitecoreCredentialsConfigurationValuesXmlHandler()
      : this(new ConfigurationValueEncrypter())
    {
    }

    internal SitecoreCredentialsConfigurationValuesXmlHandler(IConfigurationValueEncrypter p_ConfigurationValueEncrypter)
    {
      m_ConfigurationValueEncrypter = p_ConfigurationValueEncrypter;
      var baseElement = new XmlElementPath();
      baseElement.Add("configuration");
      baseElement.Add("sitecore");
      baseElement.Add("aldevel");
      baseElement.Add("defaultIndexConfiguration");

      // Both paths extend the same base, so the two nodes share one parent element.
      m_SitecorePasswordElementPath = new XmlElementPath(baseElement);
      m_SitecorePasswordElementPath.Add("sitecorePassword");

      m_SitecoreUsernameElementPath = new XmlElementPath(baseElement);
      m_SitecoreUsernameElementPath.Add("sitecoreUsername");
    }

    #endregion

    #region Implementation of IConfigurationValuesXmlHandler<SitecoreCredentialsConfigurationValues>

    public SitecoreCredentialsConfigurationValues Read(XmlDocument p_Content)
    {
      s_Logger.TraceEntering("Read");

      var configurationValues = new SitecoreCredentialsConfigurationValues();

      // A null document leaves both properties null, which the validator's EnsureIsValid later
      // turns into empty strings.
      if (p_Content != null)
      {
        configurationValues.Password = AldevelIndexConfigurationUtilities.TrimValue(p_Content.GetNodeInnerText(m_SitecorePasswordElementPath));
        configurationValues.Username = AldevelIndexConfigurationUtilities.TrimValue(p_Content.GetNodeInnerText(m_SitecoreUsernameElementPath));
      }

      s_Logger.TraceExiting("Read");
      return configurationValues;
    }

    public void Update(XmlDocument p_Content, SitecoreCredentialsConfigurationValues p_Values)
    {
      s_Logger.TraceEntering("Update");

      Precondition.NotNull(p_Content, () => () => p_Content);
      Precondition.NotNull(p_Values, () => () => p_Values);

      if (p_Values.Username != null)
      {
        p_Content.UpdateOrCreateNode(m_SitecoreUsernameElementPath, p_Values.Username);
      }

      if (p_Values.Password != null)
      {
        // Only the password is encrypted; the username is written as plain text.
        p_Content.UpdateOrCreateNode(m_SitecorePasswordElementPath, m_ConfigurationValueEncrypter.Encrypt(p_Values.Password));
      }

      s_Logger.TraceExiting("Update");
    }

    #endregion
  }
}
