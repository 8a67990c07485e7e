/*
 * Turns rich body indexing on or off by editing, in place, the configuration XmlDocument given to
 * the constructor. Indexing counts as enabled only when the execute processor sits in
 * aldevelPostItemProcessingPipeline and the FetchPageContent processor sits in
 * aldevelGetBinaryData. Adding builds whatever is missing in a fixed order: the execute processor,
 * then the aldevelGetBinaryData pipeline, then the FetchPageContent processor with its nested
 * inboundFilter, preAuthentication and postProcessing pipelines and a CleanHtml processor.
 * Processors are found and inserted through the pipeline configuration helper, matched by
 * assembly-qualified type names computed once. Nothing here saves the document.
 */
namespace Aldevel.SearchProvider.Configuration
{
    using System;
    using System.Linq.Expressions;
    using System.Xml;
    using Aldevel.Framework.CNL;
    using Aldevel.Framework.Utils;
    using Aldevel.Framework.Xml;
    using Aldevel.SearchProvider.Processors;
    using Aldevel.SearchProvider.Processors.FetchPageContent.Filters;
    using Aldevel.SearchProvider.Processors.FetchPageContent.PostProcessing;

    /// <summary>
    /// This this <see cref="IBodyIndexingConfigurationUpdater"/> implementation that would set up the index configuration so that the rich body will be indexed
    /// using the <see cref="ExecuteGetBinaryData"/> pipeline with the <see cref="FetchPageContentProcessor"/> processor.
    /// </summary>
    class BodyIndexingExecuteGetBinaryDataConfigurationUpdater : IBodyIndexingConfigurationUpdater
    {
        /// <summary>
        /// The start and end marker texts are written as child elements of each CleanHtml processor
        /// this class adds.
        /// </summary>
        private const string CLEANUP_END_COMMENT = "END NOINDEX";
        private const string CLEANUP_END_COMMENT_ELEMENT_NAME = "endComment";
        private const string CLEANUP_START_COMMENT = "BEGIN NOINDEX";
        private const string CLEANUP_START_COMMENT_ELEMENT_NAME = "startComment";
        /// <summary>
        /// This path selects every processor element of the post item pipeline; FindProcessor
        /// narrows them to the one whose type matches the given type name.
        /// </summary>
        private const string EXECUTE_GET_BINARY_DATA_PIPELINE_PROCESSOR_XPATH = "configuration/sitecore/pipelines/aldevelPostItemProcessingPipeline/processor";
        private const string FETCH_PAGE_CONTENT_PROCESSOR_XPATH = "configuration/sitecore/pipelines/aldevelGetBinaryData/processor";
        private const string FETCH_PAGE_CONTENT_POST_PROCESSING_XPATH = "configuration/sitecore/pipelines/aldevelGetBinaryData/processor/postProcessing";
        /// <summary>
        /// This path matches processors under any postProcessing element of any processor in
        /// aldevelGetBinaryData, not only under FetchPageContent.
        /// </summary>
        private const string FETCH_PAGE_CONTENT_POST_PROCESSING_PROCESSOR_XPATH = "configuration/sitecore/pipelines/aldevelGetBinaryData/processor/postProcessing/processor";
        private const string GET_BINARY_DATA_PIPELINE_NAME = "aldevelGetBinaryData";
        private const string GET_BINARY_DATA_PIPELINE_XPATH = "configuration/sitecore/pipelines/aldevelGetBinaryData";
        private const string HINT_ATTRIBUTE_NAME = "hint";
        /// <summary>
        /// Each hint is written as the hint attribute of the child pipeline element it belongs to.
        /// </summary>
        private const string INBOUND_FILTER_PIPELINE_HINT = "list:AddInboundFilter";
        private const string INBOUND_FILTER_PIPELINE_NAME = "inboundFilter";
        private const string PIPELINES_XPATH = "configuration/sitecore/pipelines";
        private const string POST_PROCESSING_PIPELINE_HINT = "list:AddPostProcessing";
        private const string POST_PROCESSING_PIPELINE_NAME = "postProcessing";
        private const string PRE_AUTHENTICATION_PIPELINE_HINT = "list:AddPreAuthenticator";
        private const string PRE_AUTHENTICATION_PIPELINE_NAME = "preAuthentication";

        /// <summary>
        /// These type names are computed once by the static constructor. They are the keys for
        /// finding processors and the type values written on new ones, so finding and adding always
        /// agree.
        /// </summary>
        private static readonly string s_CleanHtmlProcessorTypeName;
        private static readonly string s_CleanHtmlWithSimpleProcessorsTypeName;
        private static readonly string s_ExecuteGetBinaryDataPipelineProcessorTypeName;
        private static readonly string s_FetchPageContentProcessorTypeName;
        private static readonly string s_ItemsWithLayoutProcessorTypeName;
        /// <summary>
        /// The document every find, add and remove works on; changes stay in this instance.
        /// </summary>
        private readonly XmlDocument m_Config;
        private readonly IPipelineConfigurationHelper m_PipelineConfigurationHelper;
        /// <summary>
        /// Used with FindOrCreateNode, so any missing element along the path is created when the
        /// execute processor is added.
        /// </summary>
        private readonly XmlElementPath m_AldevelPostItemProcessingPipelineElementPath;

        static BodyIndexingExecuteGetBinaryDataConfigurationUpdater()
        {
            s_ExecuteGetBinaryDataPipelineProcessorTypeName = TypeUtilities.GetAssemblyQualifiedTypeName(typeof(ExecuteGetBinaryDataPipeline));
            s_FetchPageContentProcessorTypeName = TypeUtilities.GetAssemblyQualifiedTypeName(typeof(FetchPageContentProcessor));
            s_ItemsWithLayoutProcessorTypeName = TypeUtilities.GetAssemblyQualifiedTypeName(typeof(ItemsWithLayout));
            s_CleanHtmlProcessorTypeName = TypeUtilities.GetAssemblyQualifiedTypeName(typeof(CleanHtml));
            s_CleanHtmlWithSimpleProcessorsTypeName = TypeUtilities.GetAssemblyQualifiedTypeName(typeof(CleanHtmlWithSimpleSelectors));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BodyIndexingExecuteGetBinaryDataConfigurationUpdater" /> class.
        /// </summary>
        /// <param name="p_Config">The configuration.</param>
        /// <param name="p_PipelineConfigurationHelper">The pipeline configuration helper.</param>
        /// <exception cref="System.ArgumentNullException">Parameter cannot be null: p_Config
        /// or
        /// p_PipelineConfigurationHelper</exception>
        internal BodyIndexingExecuteGetBinaryDataConfigurationUpdater(XmlDocument p_Config, IPipelineConfigurationHelper p_PipelineConfigurationHelper)
        {
            Precondition.NotNull(p_Config, () => () => p_Config);
            Precondition.NotNull(p_PipelineConfigurationHelper, () => () => p_PipelineConfigurationHelper);

            m_Config = p_Config;
            m_PipelineConfigurationHelper = p_PipelineConfigurationHelper;

            // The path is built one element at a time and is the parent of the elements the
            // execute-processor XPath selects, so a processor added under it is found by the next
            // check.
            XmlElementPath xmlElementPath = new XmlElementPath();
            xmlElementPath.Add("configuration");
            xmlElementPath.Add("sitecore");
            xmlElementPath.Add("pipelines");
            xmlElementPath.Add("aldevelPostItemProcessingPipeline");
            m_AldevelPostItemProcessingPipelineElementPath = xmlElementPath;
        }

        /// <summary>
        /// Determines whether rich body indexing is enabled.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the rich body indexing is enabled; otherwise, <c>false</c>.
        /// </returns>
        public bool IsRichBodyIndexingEnabled()
        {
            // Both processors are required. After RemoveRichBodyIndexing only FetchPageContent
            // remains, so this returns false.
            return FindExecuteGetBinaryDataPipelineProcessor(this.m_Config) != null && FindFetchPageContentProcessor(this.m_Config) != null;
        }

        /// <summary>
        /// Removes the rich body indexing.
        /// </summary>
        public void RemoveRichBodyIndexing()
        {
            // Only the execute processor and the CleanHtmlWithSimpleSelectors processor are
            // removed. The aldevelGetBinaryData pipeline and its FetchPageContent processor stay
            // in place; losing the execute processor alone is enough for IsRichBodyIndexingEnabled
            // to return false.
            XmlElement execGetBinaryDataPipelineProcessor = FindExecuteGetBinaryDataPipelineProcessor(m_Config);
            if (execGetBinaryDataPipelineProcessor != null)
            {
                // The null-conditional skips removal when the element has no parent.
                execGetBinaryDataPipelineProcessor.ParentNode?.RemoveChild(execGetBinaryDataPipelineProcessor);
            }

            // This runs whether or not the execute processor was found.
            RemoveCleanHtmlWithSimpleSelectorsProcessor();
        }

        /// <summary>
        /// Adds the rich body indexing.
        /// </summary>
        public void AddRichBodyIndexing()
        {
            // A fully configured document is left untouched, so repeated calls add nothing. As a
            // result, the CleanHtml backfill below is reached only when the execute processor was
            // missing.
            if (IsRichBodyIndexingEnabled())
            {
                return;
            }

            if (FindExecuteGetBinaryDataPipelineProcessor(this.m_Config) == null)
            {
                // FindOrCreateNode creates the post item pipeline and its ancestors when they are
                // absent.
                XmlNode postProcessingPipeline = m_Config.FindOrCreateNode(m_AldevelPostItemProcessingPipelineElementPath);
                AddExecuteGetBinaryDataPipelineProcessor(postProcessingPipeline);
            }

            // Add the GetBinaryDataPipeline if it does not exist
            XmlNode getBinaryDataPipelineNode = FindGetBinaryDataPipeline(this.m_Config);

            if (getBinaryDataPipelineNode == null)
            {
                // Unlike the post item pipeline, the pipelines element is only looked up here, not
                // created.
                XmlNode pipelinesNode = m_Config.SelectSingleNode(PIPELINES_XPATH);
                getBinaryDataPipelineNode = AddRichGetBinaryDataPipeline(pipelinesNode);
            }

            if (FindFetchPageContentProcessor(this.m_Config) == null)
            {
                // A new FetchPageContent processor brings its whole child tree with it, including
                // a CleanHtml processor, so no backfill is needed on this branch.
                AddFetchPageContentProcessor(getBinaryDataPipelineNode);
            }
            else
            {
                // if it exists, but the processor doesn't
                // Needed since the CleanHtml processor was introduced late in the patch
                if (FindCleanHtmlProcessor(this.m_Config) == null)
                {
                    XmlNode fetchPageContentPostProcessingNode = FindPostProcessingPipeline(m_Config);

                    // The backfill happens only when the first postProcessing element exists and
                    // is empty. Any child node, such as a CleanHtmlWithSimpleSelectors processor,
                    // a comment or text, leaves it unchanged.
                    if (fetchPageContentPostProcessingNode != null && !fetchPageContentPostProcessingNode.HasChildNodes)
                    {
                        AddCleanUpHtmlProcessor(fetchPageContentPostProcessingNode);
                    }
                }
            }
        }

        private XmlElement FindCleanHtmlProcessor(XmlDocument p_Config)
        {
            // Returns null when no processor of the CleanHtml type is found on that path, which
            // triggers the backfill check in AddRichBodyIndexing.
            return m_PipelineConfigurationHelper.FindProcessor(p_Config, FETCH_PAGE_CONTENT_POST_PROCESSING_PROCESSOR_XPATH, s_CleanHtmlProcessorTypeName);
        }

        private XmlNode FindPostProcessingPipeline(XmlDocument p_Content)
        {
            // SelectSingleNode returns only the first postProcessing element in document order, so
            // a second FetchPageContent tree is never examined.
            return p_Content.SelectSingleNode(FETCH_PAGE_CONTENT_POST_PROCESSING_XPATH);
        }

        /// <summary>
        /// A null result means indexing is off, whatever the state of the aldevelGetBinaryData
        /// pipeline.
        /// </summary>
        private XmlElement FindExecuteGetBinaryDataPipelineProcessor(XmlDocument p_Content)
        {
            return m_PipelineConfigurationHelper.FindProcessor(p_Content, EXECUTE_GET_BINARY_DATA_PIPELINE_PROCESSOR_XPATH, s_ExecuteGetBinaryDataPipelineProcessorTypeName);
        }

        private void RemoveCleanHtmlWithSimpleSelectorsProcessor()
        {
            XmlElement cleanHtmlWithSimpleSelectorsProcessor = FindCleanHtmlWithSimpleSelectorsProcessor(this.m_Config);
            if (cleanHtmlWithSimpleSelectorsProcessor != null)
            {
                cleanHtmlWithSimpleSelectorsProcessor.ParentNode?.RemoveChild(cleanHtmlWithSimpleSelectorsProcessor);
            }
        }

        private XmlElement FindCleanHtmlWithSimpleSelectorsProcessor(XmlDocument p_Content)
        {
            // Uses the same path as FindCleanHtmlProcessor with a different type name, so removal
            // touches only the simple-selectors variant and keeps a plain CleanHtml processor.
            return m_PipelineConfigurationHelper.FindProcessor(p_Content, FETCH_PAGE_CONTENT_POST_PROCESSING_PROCESSOR_XPATH, s_CleanHtmlWithSimpleProcessorsTypeName);
        }

        private XmlNode FindGetBinaryDataPipeline(XmlDocument p_Content)
        {
            // Returns the first matching pipeline; a new one is created only when this returns
            // null.
            return p_Content.SelectSingleNode(GET_BINARY_DATA_PIPELINE_XPATH);
        }

        private XmlElement FindFetchPageContentProcessor(XmlDocument p_Content)
        {
            return m_PipelineConfigurationHelper.FindProcessor(p_Content, FETCH_PAGE_CONTENT_PROCESSOR_XPATH, s_FetchPageContentProcessorTypeName);
        }

        private void AddExecuteGetBinaryDataPipelineProcessor(XmlNode p_PostItemProcessingPipelineNode)
        {
            // The node AddProcessor returns is not needed here, because the execute processor gets
            // no children.
            m_PipelineConfigurationHelper.AddProcessor(p_PostItemProcessingPipelineNode, s_ExecuteGetBinaryDataPipelineProcessorTypeName);
        }
            

        private XmlNode AddRichGetBinaryDataPipeline(XmlNode p_PipelinesNode)
        {
            // The element is created by the pipelines node's own document, since .NET rejects
            // appending a node that belongs to another document. The pipeline starts empty and is
            // appended as the last pipeline.
            XmlElement getBinaryDataPipelineNode = p_PipelinesNode.OwnerDocument.CreateElement(GET_BINARY_DATA_PIPELINE_NAME);
            p_PipelinesNode.AppendChild(getBinaryDataPipelineNode);
            return getBinaryDataPipelineNode;            
        }

        private XmlNode AddFetchPageContentProcessor(XmlNode p_GetBinaryDataPipelineNode)
        {
            // The child pipelines are appended in call order, giving inboundFilter, then
            // preAuthentication, then postProcessing under the processor. The processor node is
            // returned for callers, though AddRichBodyIndexing does not use it.
            XmlNode fetchPageContentProcessorNode = m_PipelineConfigurationHelper.AddProcessor(p_GetBinaryDataPipelineNode, s_FetchPageContentProcessorTypeName);
            AddInboundFilterPipeline(fetchPageContentProcessorNode);
            AddPreAuthenticationPipeline(fetchPageContentProcessorNode);
            AddPostProcessingPipeline(fetchPageContentProcessorNode);
            return fetchPageContentProcessorNode;
        }

        private void AddInboundFilterPipeline(XmlNode p_FetchPageContentProcessorNode)
        {
            XmlNode fetchPageContentPipelineNode = AddFetchPageContentPipeline(p_FetchPageContentProcessorNode, INBOUND_FILTER_PIPELINE_NAME, INBOUND_FILTER_PIPELINE_HINT);
            // The inbound filter pipeline gets a single ItemsWithLayout processor.
            m_PipelineConfigurationHelper.AddProcessor(fetchPageContentPipelineNode, s_ItemsWithLayoutProcessorTypeName);
        }

        private void AddPreAuthenticationPipeline(XmlNode p_FetchPageContentProcessorNode)
        {
            // The preAuthentication pipeline is created empty, carrying only its hint attribute.
            AddFetchPageContentPipeline(p_FetchPageContentProcessorNode, PRE_AUTHENTICATION_PIPELINE_NAME, PRE_AUTHENTICATION_PIPELINE_HINT);
        }

        private void AddPostProcessingPipeline(XmlNode p_FetchPageContentProcessorNode)
        {
            XmlNode fetchPageContentPipelineNode = AddFetchPageContentPipeline(p_FetchPageContentProcessorNode, POST_PROCESSING_PIPELINE_NAME, POST_PROCESSING_PIPELINE_HINT);
            // This is the same helper the backfill branch uses, so new and backfilled
            // configurations get an identical CleanHtml processor.
            AddCleanUpHtmlProcessor(fetchPageContentPipelineNode);
        }

        private void AddCleanUpHtmlProcessor(XmlNode p_FetchPageContentPostProcessingNode)
        {
            // The result is a CleanHtml processor element with a startComment child and an
            // endComment child holding the two marker texts, added in that order.
            XmlNode cleanHtmlProcessorNode = m_PipelineConfigurationHelper.AddProcessor(p_FetchPageContentPostProcessingNode, s_CleanHtmlProcessorTypeName);
            m_PipelineConfigurationHelper.AddChildElement(cleanHtmlProcessorNode, CLEANUP_START_COMMENT_ELEMENT_NAME, CLEANUP_START_COMMENT);
            m_PipelineConfigurationHelper.AddChildElement(cleanHtmlProcessorNode, CLEANUP_END_COMMENT_ELEMENT_NAME, CLEANUP_END_COMMENT);
        }

        private XmlNode AddFetchPageContentPipeline(XmlNode p_FetchPageContentProcessorNode, string p_PipelineName, string p_PipelineHint)
        {
            // New nodes must come from the processor node's owner document for AppendChild to
            // accept them.
            XmlDocument xmlDocument = p_FetchPageContentProcessorNode.OwnerDocument;
            XmlElement fetchPageContentPipelineNode = xmlDocument.CreateElement(p_PipelineName);

            XmlAttribute hintAttribute = xmlDocument.CreateAttribute(HINT_ATTRIBUTE_NAME);
            hintAttribute.Value = p_PipelineHint;
            // The hint attribute is set before the element is attached, so it is never appended
            // without one.
            fetchPageContentPipelineNode.Attributes.Append(hintAttribute);

            // Appended as the last child, so each call places its pipeline after those added
            // before it.
            p_FetchPageContentProcessorNode.AppendChild(fetchPageContentPipelineNode);
            return fetchPageContentPipelineNode;
        }
    }
}
