/*
 * Runs a pipeline, named by a string, with the given arguments.
 */
using Sitecore.Pipelines;

namespace Aldevel.Framework.Pipelines
{
  public interface IPipelineRunner
  {
    void Run(string p_PipelineName, PipelineArgs p_Args);
  }
}
