/*
 * Passes the post-processing output items to the binary-data pipeline through an injectable
 * runner, tracing entry and exit around the run.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Pipelines;
using System.Reflection;

namespace Aldevel.SearchProvider.Processors
{
  public class ExecuteGetBinaryDataPipeline : IProcessor<AldevelPostItemProcessingPipelineArgs>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

    /// <summary>
    /// The default constructor uses a new PipelineRunnerHandler; the internal one lets a runner be
    /// supplied and rejects null.
    /// </summary>
    public ExecuteGetBinaryDataPipeline() : this(new PipelineRunnerHandler())
    {
    }

    internal ExecuteGetBinaryDataPipeline(IPipelineRunnerHandler p_PipelineRunnerHandler)
    {
      Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);

      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
    }

    public void Process(AldevelPostItemProcessingPipelineArgs p_Args)
    {
      s_Logger.TraceEntering("Process");

      Precondition.NotNull(p_Args, () => p_Args);

      // The pipeline args get the same item list, so changes made by that pipeline show up in
      // p_Args.OutputAldevelItems.
      AldevelGetBinaryDataPipelineArgs args = new AldevelGetBinaryDataPipelineArgs(p_Args.OutputAldevelItems);

      // An exception from the runner propagates out of Process, so the exit trace is not written.
      m_PipelineRunnerHandler.RunPipeline(args);

      s_Logger.TraceExiting("Process");
    }
  }
}
