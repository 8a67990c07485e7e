/*
 * Runs a Sitecore inbound indexing filter inside the Aldevel inbound filter pipeline. On each call
 * that passes the checks, it wraps the indexable in Sitecore filter args and asks the subclass for
 * an inner processor. It runs that processor, then copies its exclusion flag, custom data and
 * abort request back onto the Aldevel args.
 */
using System.Reflection;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.InboundFilters;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.ContentSearch.Pipelines.IndexingFilters;
using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.AldevelInboundFilters
{
  public abstract class AbstractSitecoreInboundFilterWrapper : AbstractAldevelInboundFilterProcessor
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public override void Process(AldevelInboundFilterPipelineArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => () => p_Args);

      s_Logger.TraceEntering("Process");

      // When there is no indexable or ShouldExecute declines, nothing runs and the args keep any
      // exclusion state set by earlier processors.
      if (p_Args.IndexableToIndex != null && ShouldExecute(p_Args))
      {
        InboundIndexFilterArgs inboundIndexFilterArgs = new InboundIndexFilterArgs(p_Args.IndexableToIndex.Indexable);
        InboundIndexFilterProcessor innerProcessor = CreateInnerProcessor();

        if (innerProcessor != null)
        {
          innerProcessor.Process(inboundIndexFilterArgs);

          // The inner result overwrites IsExcluded, so if the inner processor leaves it false, an
          // exclusion set earlier on these args is cleared.
          p_Args.IsExcluded = inboundIndexFilterArgs.IsExcluded;
          p_Args.CustomData.AddRange(inboundIndexFilterArgs.CustomData);

          if (inboundIndexFilterArgs.Aborted)
          {
            p_Args.AbortPipeline();
          }
        }
        else
        {
          s_Logger.Error(string.Format("Unable to create the inner processor for type \"{0}\". Skipping processor.", GetType().FullName));
        }
      }

      s_Logger.TraceExiting("Process");
    }

    protected abstract InboundIndexFilterProcessor CreateInnerProcessor();
  }
}
