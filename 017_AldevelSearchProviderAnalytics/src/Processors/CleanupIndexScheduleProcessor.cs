/*
 * Pipeline step that marks the cleanup args for cleanup once more than CleanupScheduleInDays have
 * passed since the last recorded cleanup.
 */
using System;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Analytics.Pipelines;

namespace Aldevel.SearchProvider.Analytics.Processors
{
    public class CleanupIndexScheduleProcessor : IProcessor<CleanupIndexSchedulePipelineArgs>
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public int CleanupScheduleInDays { get; set; }

        public CleanupIndexScheduleProcessor()
        {
            // Default schedule from AnalyticsDefaultValues, which can be overridden by setting the
            // property.
            CleanupScheduleInDays = AnalyticsDefaultValues.DEFAULT_CLEANUP_SCHEDULE_IN_DAYS;
        }

        public void Process(CleanupIndexSchedulePipelineArgs p_Args)
        {
            s_Logger.TraceEntering("Process");

            Precondition.NotNull(() => p_Args);

            // The comparison is strict: with a 7-day schedule, 7.5 elapsed days set the flag but
            // exactly 7 do not. The flag is only ever set to true, so a true set by an earlier
            // processor is kept.
            if ((DateTime.Now - p_Args.LastCleanupDate).TotalDays > CleanupScheduleInDays)
            {
                p_Args.ShouldPerformCleanup = true;
            }

            s_Logger.TraceExiting("Process");
        }
    }
}
