using System;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Sitecore.Pipelines;

namespace Aldevel.Framework.Pipelines
{
    /// <inheritdoc />
    public class PipelineRunner : IPipelineRunner
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Execute the pipeline through the <see cref="CorePipeline"/> manager. In the event that the pipeline is not in sitecore it will not throw an exception.
        /// </summary>
        /// <param name="p_PipelineName">Name of the pipeline to run in the Sitecore configuration.</param>
        /// <param name="p_Args">The arguments.</param>
        public void Run(string p_PipelineName, PipelineArgs p_Args)
        {
            s_Logger.TraceEntering("Run");

            // These checks sit outside the try block, so anything they raise skips the logging
            // handlers below.
            Precondition.NotEmpty(p_PipelineName, () => () => p_PipelineName);
            Precondition.NotNull(p_Args, () => () => p_Args);
            try
            {
                s_Logger.Debug("Activating Pipeline :" + p_PipelineName);
                s_Logger.Debug("Dumping arguments : " + p_Args.ToString());

                CorePipeline.Run(p_PipelineName, p_Args);
            }
            catch (InvalidOperationException ex)
            {
                // Every InvalidOperationException is logged and swallowed here, including one
                // thrown by a processor inside the pipeline, so the caller carries on.
                s_Logger.Error(string.Format( "Unable to run the pipeline '{0}', it probably have been removed from the configuration." , p_PipelineName), ex);
            }
            catch (Exception ex)
            {
                s_Logger.Error("Error while running the pipeline '{0}'. {1}", p_PipelineName, ex);
                throw;
            }
            // Reached only on success or after a swallowed InvalidOperationException.
            s_Logger.TraceExiting("Run");
        }
    }
}
