namespace Aldevel.SearchProvider.Configuration
{
    using System;
    using System.Linq.Expressions;
    using System.Xml;
    using Aldevel.Framework.CNL;
    using Aldevel.Framework.Utils;
    using Aldevel.SearchProvider.Processors;

	/// <summary>
	/// This this <see cref="IBodyIndexingConfigurationUpdater"/> implementation that would set up the index configuration so that the rich body will be indexed
	/// using the <see cref="HtmlContentInBodyWithRequestsProcessor"/> processor.
	/// </summary>
	class BodyIndexingHtmlContentInBodyWithRequestsConfigurationUpdater : IBodyIndexingConfigurationUpdater
    {
	    /// <summary>
	    /// This is the same post item processing XPath the other updater uses. Both search the same
	    /// list but for different processor types.
	    /// </summary>
	    private const string PROCESSOR_XPATH = "configuration/sitecore/pipelines/aldevelPostItemProcessingPipeline/processor";

        private static readonly string s_ProcessorTypeName;

        private readonly XmlDocument m_Content;
		private readonly IPipelineConfigurationHelper m_PipelineConfigurationHelper;

        static BodyIndexingHtmlContentInBodyWithRequestsConfigurationUpdater()
        {
            // Computed once and compared with the type of processors found in the configuration.
            s_ProcessorTypeName = TypeUtilities.GetAssemblyQualifiedTypeName(typeof(HtmlContentInBodyWithRequestsProcessor));
        }

	    /// <summary>
	    /// Initializes a new instance of the <see cref="BodyIndexingHtmlContentInBodyWithRequestsConfigurationUpdater" /> class.
	    /// </summary>
	    /// <param name="p_Config">The configuration.</param>
	    /// <param name="p_PipelineConfigurationHelper">The pipeline configuration helper.</param>
	    /// <exception cref="System.ArgumentNullException">
	    /// Parameter cannot be null: p_Config
	    /// or
	    /// p_PipelineConfigurationHelper
	    /// </exception>
	    internal BodyIndexingHtmlContentInBodyWithRequestsConfigurationUpdater(XmlDocument p_Config, IPipelineConfigurationHelper p_PipelineConfigurationHelper)
	    {
	        Precondition.NotNull(p_Config, () => () => p_Config);
	        Precondition.NotNull(p_PipelineConfigurationHelper, () => () => p_PipelineConfigurationHelper);

            m_Content = p_Config;
	        m_PipelineConfigurationHelper = p_PipelineConfigurationHelper;
	    }

        /// <summary>
        /// Adds the rich body indexing.
        /// </summary>
        /// <exception cref="System.NotImplementedException">Always thrown; this way of indexing the rich body is not supported anymore.</exception>
        public void AddRichBodyIndexing()
        {
            // This updater can only detect and remove an existing
            // HtmlContentInBodyWithRequestsProcessor entry. Enabling rich body indexing has to go
            // through the ExecuteGetBinaryData updater, since every call here throws.
            throw new NotImplementedException("The ExecuteGetBinaryDataPipeline and FetchPageContent processors should be used in order to get the HTML representation of an item.");
        }

        /// <summary>
        /// Determines whether rich body indexing is enabled on the specified comfiguration.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the rich body indexing is enabled; otherwise, <c>false</c>.
        /// </returns>
        public bool IsRichBodyIndexingEnabled()
	    {
	        // Enabled means a processor of this exact type is present in the post item processing
	        // pipeline.
	        return m_PipelineConfigurationHelper.FindProcessor(m_Content, PROCESSOR_XPATH, s_ProcessorTypeName) != null;
	    }

        /// <summary>
        /// Removes the rich body indexing.
        /// </summary>
        public void RemoveRichBodyIndexing()
	    {
	        XmlElement processorElement = m_PipelineConfigurationHelper.FindProcessor(m_Content, PROCESSOR_XPATH, s_ProcessorTypeName);

            if (processorElement != null)
	        {
	            // Removal goes through the helper, not through the parent node as in the other
	            // updaters.
	            m_PipelineConfigurationHelper.RemoveNode(processorElement);
	        }
        }
    }
}
