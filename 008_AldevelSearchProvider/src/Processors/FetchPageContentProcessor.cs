using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Http;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Pipelines;
using Aldevel.SearchProvider.Processors.FetchPageContent;
using Aldevel.SearchProvider.Processors.FetchPageContent.Filters;
using Aldevel.SearchProvider.Processors.FetchPageContent.PostProcessing;
using Aldevel.SearchProvider.Processors.FetchPageContent.PreAuthenticators;

namespace Aldevel.SearchProvider.Processors
{
    /// <summary>
    /// Found in the "getBinaryData" pipeline. Fetches the binary content (the HTML content
    /// in this case) of items to fetch and adds it to the items in the pipeline args.
    /// </summary>
    public class FetchPageContentProcessor : Framework.Processor.IProcessor<AldevelGetBinaryDataPipelineArgs>
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Names of the ad hoc pipelines run over the three processor lists below; each list is
        /// passed to the runner together with its matching name.
        /// </summary>
        public static readonly string s_AdhocInboundFilterPipelineName = "fetchPageContentInboundFilter";
        public static readonly string s_AdhocPreAuthenticatorsPipelineName = "fetchPageContentPreAuthenticators";
        public static readonly string s_AdhocPostProcessingPipelineName = "fetchPageContentHTMLPostProcessing";

        /// <summary>
        /// Gets or sets the inbound filters.
        /// </summary>
        /// <value>
        /// The inbound filters.
        /// </value>
        public List<IFetchPageContentInboundFilterProcessor> InboundFilters { get; set; }

        /// <summary>
        /// Gets or sets the pre authenticators.
        /// </summary>
        /// <value>
        /// The pre authenticators.
        /// </value>
        public List<IFetchPageContentPreAuthenticatorProcessor> PreAuthenticators { get; set; }

        /// <summary>
        /// Gets or sets the post processors.
        /// </summary>
        /// <value>
        /// The post processors.
        /// </value>
        public List<IFetchPageContentHtmlPostProcessingProcessor> PostProcessors { get; set; }

        /// <summary>
        /// This helper class will be passed on to the LazyCache.
        /// </summary>
        private class SameClickableUriEqualityComparer : IEqualityComparer<IReadOnlyAldevelIndexableItem>
        {
            /// <summary>
            /// Two items count as the same when their clickable URIs match ignoring case, so items
            /// sharing a page URL are fetched once per Process call.
            /// </summary>
            public bool Equals(IReadOnlyAldevelIndexableItem p_Source, IReadOnlyAldevelIndexableItem p_Compared)
            {
                // Two nulls are treated as equal so the comparer stays consistent for a null key.
                if (p_Source == null && p_Compared == null)
                {
                    return true;
                }

                if (p_Source == null || p_Compared == null)
                {
                    return false;
                }

                return p_Source.ClickableUri.EqualsIgnoreCase(p_Compared.ClickableUri);
            }

            /// <summary>
            /// The hash is case-sensitive while Equals is not, so URIs differing only in case may
            /// land in different buckets and be fetched separately.
            /// </summary>
            public int GetHashCode(IReadOnlyAldevelIndexableItem p_Obj)
            {
                return p_Obj.ClickableUri.GetHashCode();
            }
        }

        private readonly IHttpRequestBuilder m_HttpRequestBuilder;

        private readonly IAdHocPipelineRunner m_AdHocPipelineRunner;
        private readonly IResponseBinaryDataFetcher m_ResponseBinaryDataFetcher;


        /// <summary>
        /// Initializes a new instance of the <see cref="FetchPageContentProcessor"/> class.
        /// </summary>
        public FetchPageContentProcessor() : this(new HttpRequestBuilder(), new AdHocPipelineRunner(), new ResponseBinaryDataFetcher())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FetchPageContentProcessor"/> class.
        /// </summary>
        /// <param name="p_HttpRequestBuilder">The HTTP request builder.</param>
        /// <param name="p_AdHocPipelineRunner">The ad hoc pipeline runner.</param>
        /// <param name="p_ResponseBinaryDataFetcher">
        /// <para>The response output stream fetcher.</para>
        /// <para>This parameter can never be NULL.</para>
        /// </param>
        public FetchPageContentProcessor(IHttpRequestBuilder p_HttpRequestBuilder, IAdHocPipelineRunner p_AdHocPipelineRunner,
            IResponseBinaryDataFetcher p_ResponseBinaryDataFetcher)
        {
            // All three collaborators are required; the parameterless constructor supplies the
            // default implementations.
            Precondition.NotNull(p_HttpRequestBuilder, () => p_HttpRequestBuilder);
            Precondition.NotNull(p_AdHocPipelineRunner, () => p_AdHocPipelineRunner);
            Precondition.NotNull(p_ResponseBinaryDataFetcher, () => p_ResponseBinaryDataFetcher);

            m_HttpRequestBuilder = p_HttpRequestBuilder;
            m_AdHocPipelineRunner = p_AdHocPipelineRunner;
            m_ResponseBinaryDataFetcher = p_ResponseBinaryDataFetcher;

            // The lists start empty so the Add methods and the Any checks never see null.
            InboundFilters = new List<IFetchPageContentInboundFilterProcessor>();
            PreAuthenticators = new List<IFetchPageContentPreAuthenticatorProcessor>();
            PostProcessors = new List<IFetchPageContentHtmlPostProcessingProcessor>();
        }

        /// <summary>
        /// Adds the inbound filter.
        /// </summary>
        /// <param name="p_Processor">The processor.</param>
        public void AddInboundFilter(IFetchPageContentInboundFilterProcessor p_Processor)
        {
            Precondition.NotNull(p_Processor, () => p_Processor);

            InboundFilters.Add(p_Processor);
        }

        /// <summary>
        /// Adds the pre authenticator.
        /// </summary>
        /// <param name="p_Processor">The processor.</param>
        public void AddPreAuthenticator(IFetchPageContentPreAuthenticatorProcessor p_Processor)
        {
            Precondition.NotNull(p_Processor, () => p_Processor);

            PreAuthenticators.Add(p_Processor);
        }

        /// <summary>
        /// Adds the post processing.
        /// </summary>
        /// <param name="p_Processor">The processor.</param>
        public void AddPostProcessing(IFetchPageContentHtmlPostProcessingProcessor p_Processor)
        {
            Precondition.NotNull(p_Processor, () => p_Processor);

            PostProcessors.Add(p_Processor);
        }

        /// <summary>
        /// Processes the specified item.
        /// </summary>
        public void Process(AldevelGetBinaryDataPipelineArgs p_Args)
        {
            s_Logger.TraceEntering("Process");

            Precondition.NotNull(p_Args, () => p_Args);

            s_Logger.Debug("Processing {0} items before filtering to fetch page content.".FormatWithInvariantCulture(p_Args.Items.Count));

            // Items that already carry binary data are skipped before the inbound filters run, so
            // the filters are only asked about items still needing content.
            var itemsToProcess =
                p_Args.Items.Where(item => !item.HasBinaryData())
                    .Where(item => ShouldProcessItem(item.IndexableItem))
                    .ToList();

            s_Logger.Debug("Processing {0} items after filtering to fetch page content.".FormatWithInvariantCulture(itemsToProcess.Count));

            // If there are any items left to process, we fetch the content at their URL
            if (itemsToProcess.Any())
            {
                // The cache is created per call and keyed by clickable URI, so duplicates within
                // one batch share a single request and its result, but nothing is reused across
                // calls.
                var binaryDataCache = new LazyCache<IReadOnlyAldevelIndexableItem, byte[]>(GetHttpWebResponseForIndexableItem, new SameClickableUriEqualityComparer());

                // For each item to process, set the binary data with the HTML content at the URL.
                itemsToProcess.ForEach(item => ProcessItem(item, binaryDataCache));
            }

            s_Logger.TraceExiting("Process");
        }

        /// <summary>
        /// A failure on one item is logged and swallowed, leaving that item without binary data
        /// while the rest of the batch continues.
        /// </summary>
        private void ProcessItem(IndexableItemBinaryDataFacade p_Item, LazyCache<IReadOnlyAldevelIndexableItem, byte[]> p_BinaryDataCache)
        {
            try
            {
                s_Logger.Debug("Fetching the HTML content for item '{0}' with URL '{1}'.".FormatWithInvariantCulture(p_Item.IndexableItem.Id, p_Item.IndexableItem.ClickableUri));

                // The first Get for a URI runs the request; later items with the same URI receive
                // the same byte array.
                var binaryData = p_BinaryDataCache.Get(p_Item.IndexableItem);

                p_Item.SetBinaryData(binaryData);
            }
            catch (Exception exception)
            {
                s_Logger.Error("An exception occurred while trying to fetch the HTML content of item '{0}' with URL '{1}'. No binary data has been set.".FormatWithInvariantCulture(p_Item.IndexableItem.Id, p_Item.IndexableItem.ClickableUri), exception);
            }
        }

        /// <summary>
        /// Pre-authenticators must run after the request is built and before GetResponse, since
        /// they act on the request that is about to be sent.
        /// </summary>
        private byte[] GetHttpWebResponseForIndexableItem(IReadOnlyAldevelIndexableItem p_IndexableItem)
        {
            var httpWebRequest = m_HttpRequestBuilder.BuildHttpWebRequest(p_IndexableItem.ClickableUri);

            // Allow for pre-auth
            ExecutePreAuthenticators(httpWebRequest, p_IndexableItem);

            IHttpWebResponse response = httpWebRequest.GetResponse();

            // Only post process if there are any post processors already registered
            return GetBinaryDataFromResponse(response, p_IndexableItem);
        }

        private byte[] GetBinaryDataFromResponse(IHttpWebResponse p_Response, IReadOnlyAldevelIndexableItem p_IndexableItem)
        {
            // With no post processors the raw response bytes are returned, skipping the HTML round
            // trip through a string.
            if (PostProcessors.Any())
            {
                return m_ResponseBinaryDataFetcher.GetBinaryDataWithHtmlProcessing(p_Response, htmlContent => GetPostProcessedContent(htmlContent, p_IndexableItem));    
            }

            return m_ResponseBinaryDataFetcher.GetBinaryData(p_Response);
        }

        /// <summary>
        /// The filter args start from their own default for ShouldProcessItem; any filter in the
        /// pipeline may change it before it is read back.
        /// </summary>
        private bool ShouldProcessItem(IReadOnlyAldevelIndexableItem p_AldevelIndexableItem)
        {
            var args = new FetchPageContentRequestInboundFilterArgs(p_AldevelIndexableItem);

            m_AdHocPipelineRunner.Run(args, s_AdhocInboundFilterPipelineName, InboundFilters);

            return args.ShouldProcessItem;
        }

        private void ExecutePreAuthenticators(IHttpWebRequest p_HttpWebRequest, IReadOnlyAldevelIndexableItem p_IndexableItem)
        {
            s_Logger.Debug("Executing pre-authentication to get page content for item '{0}' with URL '{1}'.".FormatWithInvariantCulture(p_IndexableItem.Id, p_IndexableItem.ClickableUri));

            var preAuthenticatorArgs = new FetchPageContentPreAuthenticatorArgs(p_HttpWebRequest);

            m_AdHocPipelineRunner.Run(preAuthenticatorArgs, s_AdhocPreAuthenticatorsPipelineName, PreAuthenticators);
        }

        /// <summary>
        /// Post processors receive the item, its URI and the HTML, and whatever HtmlContent holds
        /// after the last one is what gets stored.
        /// </summary>
        private string GetPostProcessedContent(string p_OriginalHtmlContent, IReadOnlyAldevelIndexableItem p_IndexableItem)
        {
            var fetchPageContentHtmlPostProcessingArgs = new FetchPageContentHtmlPostProcessingArgs(p_IndexableItem, p_IndexableItem.ClickableUri, p_OriginalHtmlContent);

            m_AdHocPipelineRunner.Run(fetchPageContentHtmlPostProcessingArgs, s_AdhocPostProcessingPipelineName, PostProcessors);

            return fetchPageContentHtmlPostProcessingArgs.HtmlContent;
        }
    }
}
