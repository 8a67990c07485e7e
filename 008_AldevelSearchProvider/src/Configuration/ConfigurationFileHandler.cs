namespace Aldevel.SearchProvider.Configuration
{
    using System.IO;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Xml;
    using Aldevel.Framework.CNL;
    using Aldevel.Framework.Compatibility;
    using Aldevel.Framework.Log;

    /// <summary>
    /// This is the default implementation for the <see cref="IConfigurationFileHandler{T}">IConfigurationFileHandler interface</see>.
    /// It works by delegating to an <see cref="IConfigurationValuesXmlHandler{T}"/> instance for the configuration serialization and deserialization.
    /// </summary>
    /// <typeparam name="T">The type of the configured values.</typeparam>
    internal class ConfigurationFileHandler<T> : IConfigurationFileHandler<T> where T : class
    {
        private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly string m_ConfigurationFilePath;
        private readonly ISitecoreFeaturesResolver m_SitecoreFeaturesResolver;
        private readonly IConfigurationValuesXmlHandler<T> m_ConfigurationValuesXmlHandler;

        private const string XML_CONFIGURATION_NODE_NAME = "configuration";
        private const string XMLNS_PATCH_ATTRIBUTE_NAME = "xmlns:patch";
        private const string XMLNS_PATCH_ATTRIBUTE_VALUE = "http://www.sitecore.net/xmlconfig/";
        private const string XMLNS_ALDEVEL_ATTRIBUTE_NAME = "xmlns:aldevel";
        private const string XMLNS_ALDEVEL_ATTRIBUTE_VALUE = "http://www.sitecore.net/aldevel/";
        private const string XML_SITECORE_NODE_NAME = "sitecore";
        private const string XML_ALDEVEL_REQUIRE_ATTRIBUTE_NAME_PREFIX = "aldevel";
        private const string XML_ALDEVEL_REQUIRE_ATTRIBUTE_NAME = "require";
        private const string XML_ALDEVEL_REQUIRE_ATTRIBUTE_VALUE = "!disabled";

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationFileHandler{T}" /> class.
        /// </summary>
        /// <param name="p_ConfigurationFilePath">The path of the configuration file on disk.</param>
        /// <param name="p_ConfigurationValuesXmlHandler">The configuration values XML handler.</param>
        public ConfigurationFileHandler(string p_ConfigurationFilePath, IConfigurationValuesXmlHandler<T> p_ConfigurationValuesXmlHandler)
            : this(p_ConfigurationFilePath, new SitecoreFeaturesResolver(), p_ConfigurationValuesXmlHandler)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationFileHandler{T}" /> class.
        /// </summary>
        /// <param name="p_ConfigurationFilePath">The path of the configuration file on disk.</param>
        /// <param name="p_SitecoreFeaturesResolver">The features resolver.</param>
        /// <param name="p_ConfigurationValuesXmlHandler">The configuration values XML handler.</param>
        internal ConfigurationFileHandler(string p_ConfigurationFilePath, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, IConfigurationValuesXmlHandler<T> p_ConfigurationValuesXmlHandler)
        {
            // The path must be non-empty. The features resolver is not checked here and is used
            // only when a skeleton document has to be built.
            Precondition.NotEmpty(p_ConfigurationFilePath, () => () => p_ConfigurationFilePath);
            Precondition.NotNull(p_ConfigurationValuesXmlHandler, () => () => p_ConfigurationValuesXmlHandler);

            m_ConfigurationFilePath = p_ConfigurationFilePath;
            m_SitecoreFeaturesResolver = p_SitecoreFeaturesResolver;
            m_ConfigurationValuesXmlHandler = p_ConfigurationValuesXmlHandler;
        }

        /// <see cref="IConfigurationFileHandler{T}.ReadConfigurationFile"/>
        public T ReadConfigurationFile()
        {
            m_Logger.TraceEntering("ReadConfigurationFile");

            XmlDocument config;

            // A missing file is not an error when reading. Values are read from a fresh skeleton
            // document and nothing is written to disk.
            if (File.Exists(m_ConfigurationFilePath))
            {
                config = LoadConfigurationFile();
            }
            else
            {
                m_Logger.Debug(string.Format("The configuration file \"{0}\" cannot be found.", m_ConfigurationFilePath));
                config = CreateXmlDocument();
            }

            T result = m_ConfigurationValuesXmlHandler.Read(config);

            m_Logger.TraceExiting("ReadConfigurationFile");
            return result;
        }

        /// <see cref="IConfigurationFileHandler{T}.UpdateConfigurationFile"/>
        public void UpdateConfigurationFile(T p_Values)
        {
            m_Logger.TraceEntering("UpdateConfigurationFile");

            Precondition.NotNull(p_Values, () => () => p_Values);

            XmlDocument config;

            // When the file is missing, the skeleton is built here and saved below, so the first
            // update creates the file.
            if (File.Exists(m_ConfigurationFilePath))
            {
                config = LoadConfigurationFile();
            }
            else
            {
                config = CreateXmlDocument();
                m_Logger.Info("No configuration file found for '{0}'. It will be created.", m_ConfigurationFilePath);
            }

            m_ConfigurationValuesXmlHandler.Update(config, p_Values);

            // Save rewrites the whole file from the in-memory document, including every change
            // made by the values handler.
            config.Save(m_ConfigurationFilePath);

            m_Logger.TraceExiting("UpdateConfigurationFile");
        }

        private XmlDocument LoadConfigurationFile()
        {
            XmlDocument config = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities referenced by the
            // file.
            config.XmlResolver = null;
            config.Load(m_ConfigurationFilePath);
            return config;
        }

        private XmlDocument CreateXmlDocument()
        {
            XmlDocument xml = new XmlDocument();
            XmlNode baseNode = xml.CreateElement(XML_CONFIGURATION_NODE_NAME);

            // xmlns:patch is declared on the root so that patch attributes written later bind to
            // this namespace.
            XmlAttribute basePatchAttribute = xml.CreateAttribute(XMLNS_PATCH_ATTRIBUTE_NAME);
            basePatchAttribute.Value = XMLNS_PATCH_ATTRIBUTE_VALUE;
            baseNode.Attributes.Append(basePatchAttribute);

            // The aldevel namespace and the sitecore element with require="!disabled" are added
            // only when rules-based configuration is supported. Otherwise the skeleton is a bare
            // configuration root.
            if (m_SitecoreFeaturesResolver.SupportRulesBasedConfiguration())
            {
                XmlAttribute baseAldevelAttribute = xml.CreateAttribute(XMLNS_ALDEVEL_ATTRIBUTE_NAME);
                baseAldevelAttribute.Value = XMLNS_ALDEVEL_ATTRIBUTE_VALUE;
                baseNode.Attributes.Append(baseAldevelAttribute);

                XmlNode sitecoreNode = xml.CreateElement(XML_SITECORE_NODE_NAME);

                // The attribute is created with the namespace URI so it serializes as
                // aldevel:require, bound to the xmlns:aldevel declaration on the root.
                XmlAttribute requireAttribute = xml.CreateAttribute(
                    XML_ALDEVEL_REQUIRE_ATTRIBUTE_NAME_PREFIX,
                    XML_ALDEVEL_REQUIRE_ATTRIBUTE_NAME,
                    XMLNS_ALDEVEL_ATTRIBUTE_VALUE);
                requireAttribute.Value = XML_ALDEVEL_REQUIRE_ATTRIBUTE_VALUE;
                sitecoreNode.Attributes.Append(requireAttribute);

                baseNode.AppendChild(sitecoreNode);
            }

            xml.AppendChild(baseNode);

            return xml;
        }
    }
}
