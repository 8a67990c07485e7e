using System.Reflection;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Sites;
using Aldevel.SearchProvider.Rest.Serialization;

namespace Aldevel.SearchProvider.Rest.Pipelines
{
    /// <summary>
    /// Search provider pipeline args for processing non-interactive Aldevel REST requests.
    /// </summary>
    public class AldevelProcessParsedRestResponseArgs : AbstractAldevelPipelineArgs
    {
        /// <summary>
        /// Holds the logger object.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string PIPELINE_NAME = "aldevelProcessParsedRestResponse";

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
        /// Gets the parsed Aldevel search response.
        /// </summary>
        public SearchResponse ResponseContent { get; private set; }

        #endregion

        #region Constructors

        public AldevelProcessParsedRestResponseArgs(SearchResponse p_ResponseContent, IItem p_CurrentContextItem, ISiteContext p_CurrentSiteContext)
        {
            s_Logger.TraceEntering("AldevelProcessParsedRestResponseArgs");
            // Only the response is required here; a null context item or site is allowed and is
            // rejected later by ResolveResultClickableUriProcessor's validation.
            Precondition.NotNull(p_ResponseContent, () => p_ResponseContent);

            // This name selects the pipeline that RunPipeline executes for these args.
            PipelineName = PIPELINE_NAME;
            CurrentContextItem = p_CurrentContextItem;
            CurrentSiteContext = p_CurrentSiteContext;
            ResponseContent = p_ResponseContent;
            // Args start valid; processors may set IsValid to false to signal that later steps
            // should not use them.
            IsValid = true;
            s_Logger.TraceExiting("AldevelProcessParsedRestResponseArgs");
        }

        #endregion
    }
}
