/*
 * Runs a caller-supplied sequence of processors over one PipelineArgs object in enumeration order,
 * outside any configured Sitecore pipeline. Each processor sees the args as changed by the ones
 * before it. The loop stops as soon as a processor sets Aborted. The args, name and processor list
 * are checked by Precondition before anything runs or is logged.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Sitecore.Pipelines;

namespace Aldevel.Framework.Pipelines
{
  public class AdHocPipelineRunner : IAdHocPipelineRunner
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public void Run<T>(T p_Args, string p_PipelineName, IEnumerable<IProcessor<T>> p_Processors) where T : PipelineArgs
    {
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotEmpty(p_PipelineName, () => p_PipelineName);
      Precondition.NotNull(p_Processors, () => p_Processors);

      try
      {
        s_Logger.Debug("Starting pipeline \"{0}\".", p_PipelineName);

        foreach (IProcessor<T> processor in p_Processors)
        {
          s_Logger.Debug("Executing processor \"{0}\".", processor.GetType().FullName);

          processor.Process(p_Args);

          // Checked after each Process call, so the aborting processor finishes its work but none
          // after it runs, and the finished message is still logged.
          if (p_Args.Aborted)
          {
            s_Logger.Debug("Ad-hoc pipeline \"{0}\" aborted by processor \"{1}\".", p_PipelineName, processor.GetType().FullName);
            break;
          }
        }

        s_Logger.Debug("Pipeline \"{0}\" finished.", p_PipelineName);
      }
      catch (Exception exc)
      {
        s_Logger.Error("An error occurred while running the ad-hoc pipeline \"{0}\". {1}", p_PipelineName, exc);
        // A bare throw rethrows the same exception with its original stack after it is logged with
        // the pipeline name, so a failing processor also ends the loop.
        throw;
      }
    }
  }
}
