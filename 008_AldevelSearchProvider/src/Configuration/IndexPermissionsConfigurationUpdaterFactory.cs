namespace Aldevel.SearchProvider.Configuration
{
    using System.Xml;
    using Aldevel.Framework.CNL;

    /// <summary>
    /// The IndexPermissionsConfigurationUpdater factory.
    /// </summary>
    internal class IndexPermissionsConfigurationUpdaterFactory : IIndexPermissionsConfigurationUpdaterFactory
    {
        private readonly IPipelineConfigurationHelper m_PipelineConfigurationHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexPermissionsConfigurationUpdaterFactory"/> class.
        /// </summary>
        public IndexPermissionsConfigurationUpdaterFactory() :
            this(new PipelineConfigurationHelper())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexPermissionsConfigurationUpdaterFactory" /> class.
        /// </summary>
        /// <param name="p_PipelineConfigurationHelper">The pipeline configuration helper.</param>
        internal IndexPermissionsConfigurationUpdaterFactory(IPipelineConfigurationHelper p_PipelineConfigurationHelper)
        {
            Precondition.NotNull(p_PipelineConfigurationHelper, "p_PipelineConfigurationHelper");

            m_PipelineConfigurationHelper = p_PipelineConfigurationHelper;
        }

        /// <inheritdoc/>
        public IIndexPermissionsConfigurationUpdater Create(XmlDocument p_Config)
        {
            Precondition.NotNull(p_Config, "p_Config");

            // Each call returns a new updater bound to the given document. All updaters from one
            // factory share the same helper.
            return new IndexPermissionsConfigurationUpdater(p_Config, m_PipelineConfigurationHelper);
        }
    }
}
