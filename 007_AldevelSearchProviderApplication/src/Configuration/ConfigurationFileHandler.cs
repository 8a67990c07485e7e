using System.IO;
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>
  /// Class that handles reading and patching an XML configuration file.
  /// </summary>
  /// <typeparam name="T">The type of the values used to read or patch the configuration file.</typeparam>
  public abstract class ConfigurationFileHandler<T> : IConfigurationFileHandler<T> where T : class
  {
    private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly string m_ConfigurationFilePath;
    private readonly ISitecoreFeaturesResolver m_SitecoreFeaturesResolver;

    private const string XML_CONFIGURATION_NODE_NAME = "configuration";
    private const string XMLNS_PATCH_ATTRIBUTE_NAME = "xmlns:patch";
    private const string XMLNS_PATCH_ATTRIBUTE_VALUE = "http://www.sitecore.net/xmlconfig/";
    private const string XMLNS_ALDEVEL_ATTRIBUTE_NAME = "xmlns:aldevel";
    private const string XMLNS_ALDEVEL_ATTRIBUTE_VALUE = "http://www.sitecore.net/aldevel/";
    private const string XML_SITECORE_NODE_NAME = "sitecore";
    private const string XML_ALDEVEL_REQUIRE_ATTRIBUTE_NAME_PREFIX = "aldevel";
    private const string XML_ALDEVEL_REQUIRE_ATTRIBUTE_NAME = "require";
    private const string XML_ALDEVEL_REQUIRE_ATTRIBUTE_VALUE = "!disabled";

    public ConfigurationFileHandler(string p_ConfigurationFilePath) : this(p_ConfigurationFilePath, new SitecoreFeaturesResolver())
    {
    }

    internal ConfigurationFileHandler(string p_ConfigurationFilePath, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver)
    {
      // An empty or null path is rejected here, so every later file call has a path to work with.
      Precondition.NotEmpty(p_ConfigurationFilePath, () => p_ConfigurationFilePath);

      m_ConfigurationFilePath = p_ConfigurationFilePath;
      m_SitecoreFeaturesResolver = p_SitecoreFeaturesResolver;
    }

    /// <summary>
    /// Reads the configuration file and returns the values found in that file.
    /// </summary>
    public T ReadConfigurationFile()
    {
      m_Logger.TraceEntering("ReadConfigurationFile");

      XmlDocument fileContent;

      // A missing file is created with the header and then read from that new document, so
      // subclasses can always expect a non-null document from this path.
      if (File.Exists(m_ConfigurationFilePath))
      {
        fileContent = LoadConfigurationFile();
      }
      else
      {
        m_Logger.Debug($"The configuration file \"{m_ConfigurationFilePath}\" cannot be found.");
        fileContent = CreateXmlDocument();
      }

      T values = ReadFileContent(fileContent);

      m_Logger.TraceExiting("ReadConfigurationFile");

      return values;
    }

    /// <summary>
    /// Patches the configuration file with the provided values.
    /// </summary>
    /// <param name="p_Values">The values to replace with.</param>
    public void UpdateConfigurationFile(T p_Values)
    {
      m_Logger.TraceEntering("UpdateConfigurationFile");

      Precondition.NotNull(p_Values, () => p_Values);

      // Updating never creates the file. The file must already exist, otherwise
      // FileNotFoundException is thrown after the error is logged.
      if (File.Exists(m_ConfigurationFilePath))
      {
        XmlDocument fileContent = LoadConfigurationFile();

        UpdateFileContent(fileContent, p_Values);

        // The whole document is rewritten in place, so any formatting change made by XmlDocument
        // is persisted.
        fileContent.Save(m_ConfigurationFilePath);
      }
      else
      {
        string message = $"The configuration file \"{m_ConfigurationFilePath}\" cannot be found.";

        m_Logger.Error(message);
        throw new FileNotFoundException(message, m_ConfigurationFilePath);
      }

      m_Logger.TraceExiting("UpdateConfigurationFile");
    }

    private XmlDocument LoadConfigurationFile()
    {
      var xmlDocument = new XmlDocument();
      // A null resolver stops the document from fetching external DTDs or entities while loading.
      xmlDocument.XmlResolver = null;
      xmlDocument.Load(m_ConfigurationFilePath);

      return xmlDocument;
    }

    private XmlDocument CreateXmlDocument()
    {
      var xmlDocument = new XmlDocument();

      XmlNode configurationNode = xmlDocument.CreateElement(XML_CONFIGURATION_NODE_NAME);
      XmlAttribute patchNamespaceAttribute = xmlDocument.CreateAttribute(XMLNS_PATCH_ATTRIBUTE_NAME);
      patchNamespaceAttribute.Value = XMLNS_PATCH_ATTRIBUTE_VALUE;
      configurationNode.Attributes.Append(patchNamespaceAttribute);

      // The require attribute is only added on instances that support rules-based configuration.
      // Older instances get a bare configuration element with the patch namespace only.
      if (m_SitecoreFeaturesResolver.SupportRulesBasedConfiguration())
      {
        XmlAttribute aldevelNamespaceAttribute = xmlDocument.CreateAttribute(XMLNS_ALDEVEL_ATTRIBUTE_NAME);
        aldevelNamespaceAttribute.Value = XMLNS_ALDEVEL_ATTRIBUTE_VALUE;
        configurationNode.Attributes.Append(aldevelNamespaceAttribute);

        XmlNode sitecoreNode = xmlDocument.CreateElement(XML_SITECORE_NODE_NAME);
        // The attribute is created with the aldevel namespace URI, so it serializes as
        // aldevel:require and binds to the xmlns:aldevel declaration above.
        XmlAttribute requireAfterAttribute = xmlDocument.CreateAttribute(XML_ALDEVEL_REQUIRE_ATTRIBUTE_NAME_PREFIX, XML_ALDEVEL_REQUIRE_ATTRIBUTE_NAME, XMLNS_ALDEVEL_ATTRIBUTE_VALUE);
        requireAfterAttribute.Value = XML_ALDEVEL_REQUIRE_ATTRIBUTE_VALUE;
        sitecoreNode.Attributes.Append(requireAfterAttribute);

        configurationNode.AppendChild(sitecoreNode);
      }

      xmlDocument.AppendChild(configurationNode);
      // Creating the document also writes it to disk, so a read can create the file as a side
      // effect.
      xmlDocument.Save(m_ConfigurationFilePath);
      return xmlDocument;
    }

    /// <summary>
    /// Abstract method that must be implemented to specify how the configuration file is read.
    /// </summary>
    protected abstract T ReadFileContent(XmlDocument p_FileContent);

    /// <summary>
    /// Abstract method that must be implemented to specify how the configuration file is updated.
    /// </summary>
    protected abstract void UpdateFileContent(XmlDocument p_FileContent, T p_Values);
  }
}
