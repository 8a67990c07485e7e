using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.Pipelines;
using Sitecore.ContentSearch.Pipelines.IndexingFilters;
using System.Reflection;

namespace Aldevel.SearchProvider.InboundFilters
{
  /// <summary>
  /// Invokes the Sitecore inbound IndexFilter pipeline. If any processor of the pipeline sets the IsExcluded flag to true, then the item
  /// is excluded from being indexed. If any processor of the pipeline sets the Aborted flag to true, then the pipeline is aborted.
  /// </summary>
  public class InvokeSitecoreInboundFilterPipeline : AbstractAldevelInboundFilterProcessor
  {
    #region Constructors

    public InvokeSitecoreInboundFilterPipeline() : this(new PipelineRunnerHandler(new PipelineRunner()))
    {
    }

    public InvokeSitecoreInboundFilterPipeline(IPipelineRunnerHandler p_PipelineRunnerHandler)
    {
      Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);

      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
    }

    #endregion Constructors

    #region Methods

    public override void Process(AldevelInboundFilterPipelineArgs p_Args)
    {
      s_Logger.TraceEntering("Process");

      Precondition.NotNull(p_Args, () => p_Args);

      if (p_Args.IndexableToIndex != null && ShouldExecute(p_Args))
      {
        // Wraps the whole indexable, unlike the host args built from the raw item.
        var args = new AldevelSitecoreInboundFilterPipelineArgs(p_Args.IndexableToIndex);

        m_PipelineRunnerHandler.RunPipeline(args);

        // The host outcome replaces the flag, which ShouldExecute has already ensured was false.
        p_Args.IsExcluded = args.IsExcluded;

        // An abort requested by the host pipeline is passed on, so later Aldevel filters do not
        // run.
        if (args.Aborted)
        {
          p_Args.AbortPipeline();
        }
      }

      s_Logger.TraceExiting("Process");
    }

    #endregion Methods

    #region Fields

    private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion Fields
  }
}
