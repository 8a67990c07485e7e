/*
 * Carries the cleanup decision through aldevelCleanupIndexPipeline: the caller supplies
 * LastCleanupDate, processors set ShouldPerformCleanup, and the caller reads the flag back
 * afterwards.
 */
using System;
using System.Reflection;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;

namespace Aldevel.SearchProvider.Analytics.Pipelines
{
    public class CleanupIndexSchedulePipelineArgs : AbstractAldevelPipelineArgs
    {
        private const string PIPELINE_NAME = "aldevelCleanupIndexPipeline";

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public sealed override bool IsValid { get; set; }

        public DateTime LastCleanupDate { get; set; }

        /// <summary>
        /// Defaults to false; cleanup happens only if a processor sets it to true.
        /// </summary>
        public bool ShouldPerformCleanup { get; set; }

        public sealed override string PipelineName { get; protected set; }

        public CleanupIndexSchedulePipelineArgs()
        {
            s_Logger.TraceEntering("CleanupIndexSchedulePipelineArgs");

            PipelineName = PIPELINE_NAME;
            IsValid = true;

            s_Logger.TraceExiting("CleanupIndexSchedulePipelineArgs");
        }
    }
}
