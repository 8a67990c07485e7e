using System.Collections.Generic;
using Aldevel.Framework.Processor;
using Sitecore.Pipelines;

namespace Aldevel.Framework.Pipelines
{
  /// <summary>
  /// Handles the work of building and running Aldevel.Framework pipelines. This is abstracted out to its own class in order to allow new pipelines to quickly be created,
  /// as well as to limit code duplication. This class can be simply created by a service registration (configuration) in Sitecore since it is a dependency with no other dependencies.
  /// </summary>
  public interface IPipelineRunnerHandler
  {
     /// <summary>
    /// Runs the specified pipeline using the arguments given.
    /// </summary>
    /// <param name="p_Args">The arguments to be used to run the pipeline.</param>
    void RunPipeline(PipelineArgs p_Args);

    /// <summary>
    /// Runs specified pipeline using the arguments given.
    /// </summary>
    /// <param name="p_Args">The arguments to be used to run the pipeline.</param>
    /// <param name="p_PipelineName">The name of the pipeline to be run.</param>
    void RunPipeline(PipelineArgs p_Args, string p_PipelineName);

    /// <summary>
    /// Runs the specified ad-hoc pipeline by creating another type implementing IProcessor{T}T${/T} which is an aggregate type
    /// around a set of processors.
    /// </summary>
    /// <typeparam name="T">The pipeline arguments.</typeparam>
    /// <param name="p_Args">The arguments to the pipeline.</param>
    /// <param name="p_PipelineName">The name of the pipeline to be run using an additional <see cref="IProcessor{T}">IProcessor&lt;T&gt;</see>.</param>
    /// <param name="p_Processors">The list of processors to be ran within the specified ad-hoc pipeline.</param>
    void RunPipeline<T>(T p_Args, string p_PipelineName, IEnumerable<IProcessor<T>> p_Processors) where T : PipelineArgs;
  }
}
