/*
 * Implements both the event tracker and the pipeline runner interfaces, so a test can hand one
 * instance to a controller and then read back, in call order, every PipelineArgs passed to any
 * RunPipeline overload. Tracking events does nothing.
 */
using System.Collections.Generic;
using Aldevel.Analytics.Events;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Processor;
using Sitecore.Analytics.Data;
using Sitecore.Pipelines;

namespace Aldevel.Tests.UI
{
    /// <summary>Records the pipelines a controller runs; shared by the current (023) and legacy (033) controller tests.</summary>
    internal class PipelineRecorder : IEventTracker, IPipelineRunnerHandler
    {
        /// <summary>
        /// This list is filled in call order and never cleared, so each test needs its own
        /// instance.
        /// </summary>
        public readonly List<PipelineArgs> Runs = new List<PipelineArgs>();

        public bool IsActive => true;

        public void Track(PageEventData p_EventData) { }

        public void RunPipeline(PipelineArgs p_Args) => Runs.Add(p_Args);

        public void RunPipeline(PipelineArgs p_Args, string p_PipelineName) => Runs.Add(p_Args);

        /// <summary>
        /// The pipeline name and the processors are dropped and only the args are kept, so a test
        /// cannot tell which overload or pipeline ran.
        /// </summary>
        public void RunPipeline<T>(T p_Args, string p_PipelineName, IEnumerable<IProcessor<T>> p_Processors) where T : PipelineArgs => Runs.Add(p_Args);
    }
}
