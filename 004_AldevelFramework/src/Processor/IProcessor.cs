using Sitecore.Pipelines;

namespace Aldevel.Framework.Processor
{
  // WARNING: This interface is being used by Sitecore which expects PipelineArgs.
  // If this is changed then the IProcessor type in a Sitecore.config would need to be changed.
  //
  // When a processor is resolved IProcessor<IPipelineArgs> (or PipelineArgs) is how Sitecore will
  // resolve to the processor when running a pipeline using the CorePipeline.Run method.

  /// <summary>
  /// Wrapper for Sitecore.Pipelines IProcessor. This helps to avoid tight coupling with Sitecore.Pipelines IProcessor
  /// but it really won't prohibit it. There is no right way to do this but since we are attempting to 
  /// decouple pipelines from the Sitecore library's there will be more interfaces to wrap these
  /// but we really don't want to risk Sitecore not having an interface when we incorrectly assume.
  /// </summary>
  /// <typeparam name="T">The pipeline arguments.</typeparam>
  public interface IProcessor<in T> where T : PipelineArgs
  {
    /// <summary>
    /// Processes the specified arguments.
    /// </summary>
    /// <param name="p_Args">The arguments to process.</param>
    void Process( T p_Args );
  }
}
