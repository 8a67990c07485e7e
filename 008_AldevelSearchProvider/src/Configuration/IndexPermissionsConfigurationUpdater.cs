namespace Aldevel.SearchProvider.Configuration
{
    using System;
    using Aldevel.Framework.CNL;
    using Aldevel.Framework.Configuration;
    using Aldevel.Framework.Utils;
    using Aldevel.Framework.Xml;
    using Aldevel.SearchProvider.Processors;
    using System.Xml;

    /// <summary>
    /// Updates the config to enable or disable permissions indexing.
    /// </summary>
    internal class IndexPermissionsConfigurationUpdater : IIndexPermissionsConfigurationUpdater
    {
        // Index configuration path
        private const string SECURITY_CONFIGURATION_PATH = "configuration/sitecore/aldevel/defaultIndexConfiguration/securityConfiguration";

        // Index patch files
        private const string POST_ITEM_PROCESSING_PIPELINE_PATH = "configuration/sitecore/pipelines/aldevelPostItemProcessingPipeline";
        /// <summary>
        /// Processors are matched by type among all processors of the post item processing
        /// pipeline.
        /// </summary>
        private const string ADD_SECURITY_ON_ITEMS_WITH_DATABASE_PROCESSOR_PATH = "configuration/sitecore/pipelines/aldevelPostItemProcessingPipeline/processor";
        private const string PROCESSOR_COMMENT = "This processor denies configured user on items from the configured database, and is typically used to prevent anonymous access to unpublished items. See https://docs.vendor.example/en/2716 for more information.";
        private const string DATABASE_NODE_NAME = "database";
        private const string DEFAULT_DATABASE_NAME = "master";

        private static readonly string s_AddSecurityOnItemsWithDatabaseProcessorTypeName;

        private readonly XmlDocument m_Config;
        private readonly IPipelineConfigurationHelper m_PipelineConfigurationHelper;
        private readonly XmlElementPath m_IsSecurityPermissionEnabled;
        private readonly XmlElementPath m_PostItemProcessingPipelineElementPath;

        static IndexPermissionsConfigurationUpdater()
        {
            s_AddSecurityOnItemsWithDatabaseProcessorTypeName = TypeUtilities.GetAssemblyQualifiedTypeName(typeof(AddSecurityOnItemsWithDatabase));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexPermissionsConfigurationUpdater"/> class.
        /// </summary>
        /// <param name="p_Config">The original configuration.</param>
        /// <param name="p_PipelineConfigurationHelper">The helper used to update the Pipeline configuration.</param>
        /// <exception cref="System.ArgumentNullException">p_Config or p_PipelineConfigurationHelper</exception>
        public IndexPermissionsConfigurationUpdater(XmlDocument p_Config, IPipelineConfigurationHelper p_PipelineConfigurationHelper)
        {
            Precondition.NotNull(p_Config, "p_Config");
            Precondition.NotNull(p_PipelineConfigurationHelper, "p_PipelineConfigurationHelper");

            m_Config = p_Config;
            m_PipelineConfigurationHelper = p_PipelineConfigurationHelper;
            // The flag lives at
            // configuration/sitecore/aldevel/defaultIndexConfiguration/securityConfiguration/indexPermissions.
            XmlElementPath securityConfigurationPath = XmlElementPath.FromPath(SECURITY_CONFIGURATION_PATH);
            XmlElementPath indexPermissionsPath = new XmlElementPath(securityConfigurationPath);
            indexPermissionsPath.Add("indexPermissions");
            m_IsSecurityPermissionEnabled = indexPermissionsPath;
            m_PostItemProcessingPipelineElementPath = XmlElementPath.FromPath(POST_ITEM_PROCESSING_PIPELINE_PATH);
        }

        /// <inheritdoc />
        public bool? IsIndexPermissionsEnabled()
        {
            // The text is trimmed, then parsed case-insensitively, so " True " gives true. Any
            // text that is not true or false gives null, meaning the setting is not configured.
            bool result;

            // If true or false, return the value, otherwise return null
            return bool.TryParse(AldevelIndexConfigurationUtilities.TrimValue(m_Config.GetNodeInnerText(m_IsSecurityPermissionEnabled)), out result) ? result : new bool?();
        }

        /// <inheritdoc />
        public void DisablePermissionsIndexing()
        {
            // The flag is written before the processor is removed. Both changes apply only to the
            // in-memory document until the caller saves it.
            EnsureIndexPermissionsNode(false);

            if (FindAddSecurityOnItemsWithDatabaseProcessor() != null)
            {
                RemoveAddSecurityOnItemsWithDatabaseProcessor();
            }
        }

        /// <inheritdoc />
        public void EnablePermissionsIndexing()
        {
            EnsureIndexPermissionsNode(true);

            // Checked first, so enabling twice does not add a second processor.
            if (FindAddSecurityOnItemsWithDatabaseProcessor() == null)
            {
                AddAddSecurityOnItemsWithDatabaseProcessor();
            }
        }

        /// <summary>
        /// Ensures the index permissions node exists and if not, create it.
        /// </summary>
        /// <param name="p_IndexPermissions">if set to <c>true</c> [p_index permissions].</param>
        private void EnsureIndexPermissionsNode(bool p_IndexPermissions)
        {
            // bool.ToString writes "True" or "False", which IsIndexPermissionsEnabled parses back.
            m_Config.UpdateOrCreateNode(m_IsSecurityPermissionEnabled, p_IndexPermissions.ToString());
        }

        /// <summary>
        /// Finds the add security on item with database processor node.
        /// </summary>
        /// <returns>The xml node for the add security on item with database.</returns>
        private XmlElement FindAddSecurityOnItemsWithDatabaseProcessor()
        {
            return m_PipelineConfigurationHelper.FindProcessor(m_Config, ADD_SECURITY_ON_ITEMS_WITH_DATABASE_PROCESSOR_PATH, s_AddSecurityOnItemsWithDatabaseProcessorTypeName);
        }

        /// <summary>
        /// Removes the add security on item with database pipeline.
        /// </summary>
        private void RemoveAddSecurityOnItemsWithDatabaseProcessor()
        {
            XmlElement processorElement = FindAddSecurityOnItemsWithDatabaseProcessor();

            if (processorElement != null)
            {
                processorElement.ParentNode?.RemoveChild(processorElement);
            }
        }

        /// <summary>
        /// Adds the add security on item with database pipeline.
        /// </summary>
        private void AddAddSecurityOnItemsWithDatabaseProcessor()
        {
            // The pipeline path is created when missing, so enabling works on a configuration
            // without it.
            XmlNode pipelineNode = FindPostItemProcessingPipeline(m_Config);

            XmlNode item = m_PipelineConfigurationHelper.AddProcessor(pipelineNode, s_AddSecurityOnItemsWithDatabaseProcessorTypeName);
            // The processor gets an explanatory XML comment followed by a database child set to
            // master.
            m_PipelineConfigurationHelper.AddComment(item, PROCESSOR_COMMENT);
            m_PipelineConfigurationHelper.AddChildElement(item, DATABASE_NODE_NAME, DEFAULT_DATABASE_NAME);
        }

        /// <summary>
        /// Finds the POST item processing pipeline node.
        /// </summary>
        /// <param name="p_Content">The original configuration.</param>
        /// <returns>The xml node for the POST item processing pipelines.</returns>
        private XmlNode FindPostItemProcessingPipeline(XmlDocument p_Content)
        {
            return p_Content.FindOrCreateNode(m_PostItemProcessingPipelineElementPath);
        }
    }
}
