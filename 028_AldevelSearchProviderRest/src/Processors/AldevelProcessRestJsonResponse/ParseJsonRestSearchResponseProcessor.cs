/*
 * Turns the raw JSON body of a search REST response into a SearchResponse and runs the
 * aldevelProcessParsedRestResponse pipeline on it with the context item and site. It then writes
 * the object, possibly changed by that pipeline, back into the same args as JSON. Process calls
 * deserialize, pipeline and serialize in that order, and all three use the injected serializer and
 * pipeline runner.
 */
using System.IO;
using System.Reflection;
using System.Text;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Rest.Pipelines;
using Aldevel.SearchProvider.Rest.Serialization;

namespace Aldevel.SearchProvider.Rest.Processors.AldevelProcessRestJsonResponse
{
    /// <summary>
    /// Class that parses a JSON response of the Search REST API into an object and executes a pipeline that allows altering the result.
    /// </summary>
    public class ParseJsonRestSearchResponseProcessor : IProcessor<AldevelProcessRestJsonResponseArgs>
    {
        #region Fields
        // local logger
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Both dependencies are set once by the constructor chain, which rejects nulls; the
        /// parameterless and serializer-only constructors fall back to a default runner and a JSON
        /// serializer.
        /// </summary>
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
        private readonly ISerializer m_Serializer;
        #endregion

        #region Constructors and destructors

        /// <summary>
        /// Default constructor.
        /// Constructs an instance of a ParseJsonRestSearchResponseProcessor and initializes its dependencies with default values.
        /// </summary>
        public ParseJsonRestSearchResponseProcessor() :
            this(new PipelineRunnerHandler(new PipelineRunner()), new JsonSerializer())
        {
        }

        /// <summary>
        /// Constructor with parameters.
        /// </summary>
        /// <param name="p_Serializer">The serializer to use to parse the content</param>
        public ParseJsonRestSearchResponseProcessor(ISerializer p_Serializer) :
            this(new PipelineRunnerHandler(new PipelineRunner()), p_Serializer)
        {
        }

        /// <summary>
        /// Constructor with parameters.
        /// </summary>
        /// <param name="p_PipelineRunnerHandler">The runner to execute the pipeline args.</param>
        /// <param name="p_Serializer">The serializer to use to parse the content</param>
        public ParseJsonRestSearchResponseProcessor(IPipelineRunnerHandler p_PipelineRunnerHandler, ISerializer p_Serializer)
        {
            s_Logger.TraceEntering("ParseJsonRestSearchResponseProcessor");
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
            Precondition.NotNull(p_Serializer, () => p_Serializer);

            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            m_Serializer = p_Serializer;
            s_Logger.TraceExiting("ParseJsonRestSearchResponseProcessor");
        }
        #endregion

        #region Methods

        /// <summary>
        /// Processes the specified arguments.
        /// </summary>
        /// <param name="p_Args">The arguments.</param>
        public void Process(AldevelProcessRestJsonResponseArgs p_Args)
        {
            s_Logger.TraceEntering("Process");
            Precondition.NotNull(p_Args, () => p_Args);

            // A null or empty body becomes an empty SearchResponse instead of failing, so the
            // downstream pipeline always gets an object.
            var responseJsonModel = DeserializeResponse(p_Args.JsonResponse);
            responseJsonModel = ExecutePipelineWithParsedContent(responseJsonModel, p_Args.CurrentContextItem, p_Args.CurrentSiteContext);
            // The JSON is always rewritten, so an empty input comes back as the serialized form of
            // an empty SearchResponse, not as an empty string.
            p_Args.JsonResponse = SerializeResponse(responseJsonModel);
            s_Logger.TraceExiting("Process");
        }

        private SearchResponse DeserializeResponse(string p_ResponseContent)
        {
            s_Logger.TraceEntering("DeserializeResponse");
            SearchResponse response;
            if (!string.IsNullOrEmpty(p_ResponseContent))
            {
                // The text is encoded as UTF-8 bytes because the serializer reads from a stream,
                // and SerializeResponse decodes with the same encoding.
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(p_ResponseContent)))
                {
                    response = m_Serializer.DeserializeObjectFromStream<SearchResponse>(stream);
                }
            }
            else
            {
                response = new SearchResponse();
            }
            s_Logger.TraceExiting("DeserializeResponse");
            return response;
        }

        private SearchResponse ExecutePipelineWithParsedContent(SearchResponse p_ParsedContent, IItem p_CurrentContextItem, ISiteContext p_CurrentSiteContext)
        {
            s_Logger.TraceEntering("ExecutePipelineWithParsedContent");
            // The args constructor requires a non-null response, which DeserializeResponse
            // provides even for empty input.
            var pipelineArgs = new AldevelProcessParsedRestResponseArgs(p_ParsedContent, p_CurrentContextItem, p_CurrentSiteContext);
            m_PipelineRunnerHandler.RunPipeline(pipelineArgs);
            s_Logger.TraceExiting("ExecutePipelineWithParsedContent");
            // ResponseContent cannot be reassigned from outside its class, so processors can only
            // change the response object in place, and that same object is returned here.
            return pipelineArgs.ResponseContent;
        }

        private string SerializeResponse(SearchResponse p_ParsedContent)
        {
            s_Logger.TraceEntering("SerializeResponse");
            string responseString;
            using (var stream = new MemoryStream())
            {
                m_Serializer.SerializeToStream(stream, p_ParsedContent);
                // ToArray copies only the written bytes, whatever the stream's position, before
                // they are decoded back to text.
                responseString = Encoding.UTF8.GetString(stream.ToArray());
            }
            s_Logger.TraceExiting("SerializeResponse");
            return responseString;
        }

        #endregion
    }
}
