/*
 * Writes the REST endpoint section of the custom Rest config file. The constructor builds four
 * child paths under restEndpointConfiguration and then calls ReadConfigurationFile, which creates
 * and saves the file when it is missing. Reading yields an empty values object. Updating makes
 * sure each child element exists, fills analyticsUri from settings, and points the other three at
 * cloudPlatformConfiguration through ref attributes.
 */
using System.Reflection;
using System.Xml;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Log;
using Aldevel.Framework.Xml;

namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>
  /// Class that handles reading and patching the Aldevel.SearchProvider.Rest.Custom.config file.
  /// </summary>
  public class RestEndpointCloudConfigurationHandler : ConfigurationFileHandler<AldevelCloudOrganizationConfigurationValues>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly XmlElementPath m_RestEndpointConfigurationElementPath;
    private readonly XmlElementPath m_RestSearchApiUriElementPath;
    private readonly XmlElementPath m_RestApiKeyElementPath;
    private readonly XmlElementPath m_RestOrganizationIdElementPath;
    private readonly XmlElementPath m_RestAnalyticsUriElementPath;
    /// <summary>
    /// Supplies the usage analytics endpoint URI written on each update.
    /// </summary>
    private readonly IAldevelSettings m_AldevelSettings;

    public RestEndpointCloudConfigurationHandler(string p_ConfigurationFilePath, IAldevelSettings p_AldevelSettings, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver)
      : base(p_ConfigurationFilePath, p_SitecoreFeaturesResolver)
    {
      Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);

      m_AldevelSettings = p_AldevelSettings;

      m_RestEndpointConfigurationElementPath = new XmlElementPath();
      {
        m_RestEndpointConfigurationElementPath.Add("configuration");
        m_RestEndpointConfigurationElementPath.Add("sitecore");
        m_RestEndpointConfigurationElementPath.Add("aldevel");
        m_RestEndpointConfigurationElementPath.Add("restEndpointConfiguration");
      }

      m_RestSearchApiUriElementPath = new XmlElementPath(m_RestEndpointConfigurationElementPath);
      m_RestSearchApiUriElementPath.Add("searchApiUri");

      m_RestApiKeyElementPath = new XmlElementPath(m_RestEndpointConfigurationElementPath);
      m_RestApiKeyElementPath.Add("apiKey");

      m_RestOrganizationIdElementPath = new XmlElementPath(m_RestEndpointConfigurationElementPath);
      m_RestOrganizationIdElementPath.Add("organizationId");

      m_RestAnalyticsUriElementPath = new XmlElementPath(m_RestEndpointConfigurationElementPath);
      m_RestAnalyticsUriElementPath.Add("analyticsUri");

      // The result is discarded; the call is made so the base class writes a file with the
      // configuration root when none exists yet.
      ReadConfigurationFile();
    }

    protected override AldevelCloudOrganizationConfigurationValues ReadFileContent(XmlDocument p_FileContent)
    {
      s_Logger.TraceEntering("ReadFileContent");

      // Nothing is read from the document, so every call returns a fresh values object with no
      // properties set.
      var configurationValues = new AldevelCloudOrganizationConfigurationValues();

      s_Logger.TraceExiting("ReadFileContent");

      return configurationValues;
    }

    protected override void UpdateFileContent(XmlDocument p_FileContent, AldevelCloudOrganizationConfigurationValues p_Values)
    {
      s_Logger.TraceEntering("UpdateFileContent");

      Precondition.NotNull(p_FileContent, () => p_FileContent);

      // Makes sure the parent element exists before its four children are updated.
      p_FileContent.FindOrCreateNode(m_RestEndpointConfigurationElementPath);
      // Three children are set to empty text and rely on the ref attributes added below; only
      // analyticsUri gets literal text, which comes from settings.
      p_FileContent.UpdateOrCreateNode(m_RestSearchApiUriElementPath, string.Empty);
      p_FileContent.UpdateOrCreateNode(m_RestApiKeyElementPath, string.Empty);
      p_FileContent.UpdateOrCreateNode(m_RestOrganizationIdElementPath, string.Empty);
      p_FileContent.UpdateOrCreateNode(m_RestAnalyticsUriElementPath, m_AldevelSettings.CloudUsageAnalyticsEndpointUri);

      // These lookups come after the UpdateOrCreateNode calls so that the target elements are in
      // place; each ref names a cloudPlatformConfiguration child.
      SetNodeReferenceAttribute(p_FileContent.FindNode(m_RestSearchApiUriElementPath), "aldevel/cloudPlatformConfiguration/cloudPlatformUri");
      SetNodeReferenceAttribute(p_FileContent.FindNode(m_RestApiKeyElementPath), "aldevel/cloudPlatformConfiguration/searchApiKey");
      SetNodeReferenceAttribute(p_FileContent.FindNode(m_RestOrganizationIdElementPath), "aldevel/cloudPlatformConfiguration/organizationId");

      s_Logger.TraceExiting("UpdateFileContent");
    }

    /// <summary>
    /// Adds ref only when the node has no ref or an empty one, so a ref already present in the file
    /// is left unchanged.
    /// </summary>
    private void SetNodeReferenceAttribute(XmlNode p_XmlNode, string p_Value)
    {
      if (string.IsNullOrEmpty(p_XmlNode.GetAttributeValue("ref")))
      {
        p_XmlNode.PatchAttribute("ref", p_Value);
      }
    }
  }
}
