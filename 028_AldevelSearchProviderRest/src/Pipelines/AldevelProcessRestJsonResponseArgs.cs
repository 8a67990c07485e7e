using System.Reflection;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Sites;

namespace Aldevel.SearchProvider.Rest.Pipelines
{
    /// <summary>
    /// Search provider pipeline args for processing non-interactive Aldevel REST requests.
    /// </summary>
    public class AldevelProcessRestJsonResponseArgs : AbstractAldevelPipelineArgs
    {
        /// <summary>
        /// Holds the logger object.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string PIPELINE_NAME = "aldevelProcessRestJsonResponse";

        #region Properties

        /// <summary>
        /// Gets and sets the pipeline name.
        /// </summary>
        public sealed override string PipelineName { get; protected set; }

        /// <summary>
        /// Indicates whether the arguments are valid for processing.
        /// </summary>
        public override sealed bool IsValid { get; set; }

        /// <summary>
        /// Gets the current context item.
        /// </summary>
        public IItem CurrentContextItem { get; private set; }

        /// <summary>
        /// Gets the current site context.
        /// </summary>
        public ISiteContext CurrentSiteContext { get; private set; }

        /// <summary>
        /// Gets or sets the Aldevel search response as JSON.
        /// </summary>
        public string JsonResponse { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// No argument is checked; a null JSON response is turned into an empty SearchResponse by
        /// ParseJsonRestSearchResponseProcessor.
        /// </summary>
        public AldevelProcessRestJsonResponseArgs(string p_JsonResponse, IItem p_CurrentContextItem, ISiteContext p_CurrentSiteContext)
        {
            s_Logger.TraceEntering("AldevelProcessRestJsonResponseArgs");
            // This name selects the pipeline that RunPipeline executes for these args.
            PipelineName = PIPELINE_NAME;
            CurrentContextItem = p_CurrentContextItem;
            CurrentSiteContext = p_CurrentSiteContext;
            // JsonResponse is settable so processors can replace the response text that the caller
            // reads back after the pipeline runs.
            JsonResponse = p_JsonResponse;
            IsValid = true;
            s_Logger.TraceExiting("AldevelProcessRestJsonResponseArgs");
        }

        #endregion
    }
}
