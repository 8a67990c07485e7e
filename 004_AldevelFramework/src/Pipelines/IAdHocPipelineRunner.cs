using System.Collections.Generic;
using Aldevel.Framework.Processor;
using Sitecore.Pipelines;

namespace Aldevel.Framework.Pipelines
{
  /// <summary>
  /// Designed to run pipelines that are created using a list of processors (not an aggregate type).
  /// Helps reduce Sitecore.Config for non-reusable or quick-fix processors.
  /// </summary>
  public interface IAdHocPipelineRunner
  {
    /// <summary>
    /// Runs the specified ad-hoc pipeline by creating another type implementing IProcessor{T}T${/T} which is an aggregate type
    /// around a set of processors.
    /// </summary>
    /// <typeparam name="T">The pipeline arguments.</typeparam>
    /// <param name="p_Args">The arguments to the pipeline.</param>
    /// <param name="p_PipelineName">The name of the pipeline to be run using an additional <see cref="IProcessor{T}">IProcessor&lt;T&gt;</see>.</param>
    /// <param name="p_Processors">The list of processors to be ran within the specified ad-hoc pipeline.</param>
    void Run<T>(T p_Args, string p_PipelineName, IEnumerable<IProcessor<T>> p_Processors) where T : PipelineArgs;
  }
}
