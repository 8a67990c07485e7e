/*
 * Maps cloud platform connection settings between an XML configuration document and an
 * AldevelCloudOrganizationConfigurationValues object, and keeps a separate index location
 * configuration file in step with it. The base handler calls ReadFileContent and UpdateFileContent
 * with the parsed document. Both methods find their nodes through element paths built once in the
 * constructor. Reading pulls the index location values through the injected handler. Updating
 * writes those values back through the same handler and then raises a change event.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Events;
using Aldevel.Framework.Log;
using Aldevel.Framework.Security;
using Aldevel.Framework.Xml;

namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>Represents a handler for manipulating the Aldevel cloud organization configuration file.</summary>
  [UsedImplicitly]
  public class AldevelCloudOrganizationConfigurationHandler : ConfigurationFileHandler<AldevelCloudOrganizationConfigurationValues>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AldevelCloudOrganizationConfigurationHandler"/> class.
    /// </summary>
    /// <param name="p_ConfigurationFilePath">The path to the configuration file.</param>
    /// <param name="p_IndexLocationConfigurationFilePath">The path to the index location configuration file.</param>
    public AldevelCloudOrganizationConfigurationHandler(string p_ConfigurationFilePath, string p_IndexLocationConfigurationFilePath)
      : this(p_ConfigurationFilePath, new ConfigurationValueEncrypter(), new IndexLocationConfigurationHandler(p_IndexLocationConfigurationFilePath, new SitecoreFeaturesResolver()), new EventManagerWrapper(), new SitecoreFeaturesResolver())
    {
    }

    /// <summary>Initializes a new instance of the <see cref="AldevelCloudOrganizationConfigurationHandler"/> class.</summary>
    /// <param name="p_ConfigurationFilePath">The path to the configuration file.</param>
    /// <param name="p_Encrypter">The encrypter.</param>
    /// <param name="p_IndexLocationConfigurationFileHandler">The index location configuration file handler.</param>
    /// <param name="p_EventManager">An event manager.</param>
    /// <param name="p_SitecoreFeaturesResolver">A Sitecore features resolver.</param>
    public AldevelCloudOrganizationConfigurationHandler(string p_ConfigurationFilePath, IConfigurationValueEncrypter p_Encrypter, IConfigurationFileHandler<IndexLocationConfigurationValues> p_IndexLocationConfigurationFileHandler, IEventManager p_EventManager, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver)
      : base(p_ConfigurationFilePath, p_SitecoreFeaturesResolver)
    {
      // The Sitecore features resolver is not checked here; this constructor only hands it to the
      // base constructor.
      Aldevel.Framework.CNL.Precondition.NotNull(p_Encrypter, () => p_Encrypter);
      Aldevel.Framework.CNL.Precondition.NotNull(p_IndexLocationConfigurationFileHandler, () => p_IndexLocationConfigurationFileHandler);
      Aldevel.Framework.CNL.Precondition.NotNull(p_EventManager, () => p_EventManager);

      m_Encrypter = p_Encrypter;
      m_EventManager = p_EventManager;

      // Every value path is built by copying this container path and appending one child name. For
      // example, the API key lives at
      // configuration/sitecore/aldevel/cloudPlatformConfiguration/apiKey, so renaming the
      // container moves all five values.
      m_CloudPlatformConfigurationElementPath = new XmlElementPath { "configuration", "sitecore", "aldevel", "cloudPlatformConfiguration" };
      m_EndpointUrlElementPath = new XmlElementPath(m_CloudPlatformConfigurationElementPath) { "cloudPlatformUri" };
      m_ApiKeyElementPath = new XmlElementPath(m_CloudPlatformConfigurationElementPath) { "apiKey" };
      m_SearchApiKeyElementPath = new XmlElementPath(m_CloudPlatformConfigurationElementPath) { "searchApiKey" };
      m_OrganizationElementPath = new XmlElementPath(m_CloudPlatformConfigurationElementPath) { "organizationId" };
      m_IndexingEndpointUrlElementPath = new XmlElementPath(m_CloudPlatformConfigurationElementPath) { "indexingEndpointUri" };
      m_IndexLocationConfigurationFileHandler = p_IndexLocationConfigurationFileHandler;
    }

    /// <summary>Returns the file content as an object.</summary>
    /// <param name="p_FileContent">The file content.</param>
    /// <returns>The file content as an object.</returns>
    protected override AldevelCloudOrganizationConfigurationValues ReadFileContent(XmlDocument p_FileContent)
    {
      s_Logger.TraceEntering("ReadFileContent");

      var fileContent = new AldevelCloudOrganizationConfigurationValues();

      // A null document yields a values object with every property left unset, including
      // IndexLocationConfiguration, because the index location file is only read inside this
      // branch.
      if (p_FileContent != null)
      {
        // Each value is the trimmed inner text of its node. The two keys are returned as stored,
        // since this method does not pass them through the encrypter.
        fileContent.EndpointUrl = p_FileContent.GetNodeInnerText(m_EndpointUrlElementPath).TrimValue();
        fileContent.ApiKey = p_FileContent.GetNodeInnerText(m_ApiKeyElementPath).TrimValue();
        fileContent.SearchApiKey = p_FileContent.GetNodeInnerText(m_SearchApiKeyElementPath).TrimValue();
        fileContent.OrganizationId = p_FileContent.GetNodeInnerText(m_OrganizationElementPath).TrimValue();
        fileContent.IndexingEndpointUrl = p_FileContent.GetNodeInnerText(m_IndexingEndpointUrlElementPath).TrimValue();

        // These values come from a separate file through the injected handler, not from the
        // document being read.
        fileContent.IndexLocationConfiguration = m_IndexLocationConfigurationFileHandler.ReadConfigurationFile();
      }

      s_Logger.TraceExiting("ReadFileContent");
      return fileContent;
    }

    /// <summary>Updates the content of the file using the object given.</summary>
    /// <param name="p_FileContent">The file content to update.</param>
    /// <param name="p_Values">The values used to update the file content.</param>
    protected override void UpdateFileContent([ValidatedNotNull] XmlDocument p_FileContent, [ValidatedNotNull] AldevelCloudOrganizationConfigurationValues p_Values)
    {
      s_Logger.TraceEntering("UpdateFileContent");

      // These checks back the ValidatedNotNull attributes: a null document or values object is
      // rejected before any node is touched.
      Aldevel.Framework.CNL.Precondition.NotNull(p_FileContent, () => p_FileContent);
      Aldevel.Framework.CNL.Precondition.NotNull(p_Values, () => p_Values);

      // Ensure <cloudPlatformConfiguration> is present
      p_FileContent.UpdateOrCreateNode(m_CloudPlatformConfigurationElementPath, "");
      // The container node is created just above so that this attribute has an element to attach
      // to. The attribute value is an assembly-qualified type name from Aldevel.Framework.
      p_FileContent.SetNodeAttribute(m_CloudPlatformConfigurationElementPath, "type", "Aldevel.Framework.Configuration.CloudPlatformConfiguration, Aldevel.Framework");

      // Only the API key and search API key pass through the encrypter. The endpoint, organization
      // and indexing endpoint values are written as given.
      p_FileContent.UpdateOrCreateNode(m_ApiKeyElementPath, m_Encrypter.Encrypt(p_Values.ApiKey));
      p_FileContent.UpdateOrCreateNode(m_SearchApiKeyElementPath, m_Encrypter.Encrypt(p_Values.SearchApiKey));
      p_FileContent.UpdateOrCreateNode(m_EndpointUrlElementPath, p_Values.EndpointUrl);
      p_FileContent.UpdateOrCreateNode(m_OrganizationElementPath, p_Values.OrganizationId);
      p_FileContent.UpdateOrCreateNode(m_IndexingEndpointUrlElementPath, p_Values.IndexingEndpointUrl);

      // The index location file is written through its own handler after this document's nodes
      // have been changed. If this call throws, the in-memory edits above remain and no event is
      // raised.
      m_IndexLocationConfigurationFileHandler.UpdateConfigurationFile(p_Values.IndexLocationConfiguration);

      // The event is raised last, so listeners are only notified once both the document edits and
      // the index location update have completed without throwing.
      m_EventManager.RaiseEvent("aldevel:config:cloudConnectionChanged");

      s_Logger.TraceExiting("UpdateFileContent");
    }

    /// <summary>
    /// There is one logger per handler type, taken from the declaring type of the static
    /// initializer. The Trace calls bracket each method in the log.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    private readonly IConfigurationValueEncrypter m_Encrypter;
    private readonly IConfigurationFileHandler<IndexLocationConfigurationValues> m_IndexLocationConfigurationFileHandler;
    private readonly IEventManager m_EventManager;

    /// <summary>
    /// These paths are set once in the constructor and shared by the read and write paths, so both
    /// always address the same nodes.
    /// </summary>
    private readonly XmlElementPath m_CloudPlatformConfigurationElementPath;
    private readonly XmlElementPath m_EndpointUrlElementPath;
    private readonly XmlElementPath m_ApiKeyElementPath;
    private readonly XmlElementPath m_SearchApiKeyElementPath;
    private readonly XmlElementPath m_OrganizationElementPath;
    private readonly XmlElementPath m_IndexingEndpointUrlElementPath;
  }
}
