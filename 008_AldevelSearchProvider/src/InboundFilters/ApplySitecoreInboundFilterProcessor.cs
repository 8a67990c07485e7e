/*
 * Bridges the Aldevel inbound filter pipeline to the Sitecore inbound index filter pipeline. For
 * an item that passes ShouldExecute, it wraps the Sitecore indexable in InboundIndexFilterArgs and
 * runs that pipeline through the injected runner handler. It then copies the resulting exclusion
 * flag back onto the Aldevel args.
 */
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
  /// Invokes the inbound IndexFilter pipeline. If any processor of the pipeline sets the IsExcluded flag to true, then the item
  /// is excluded from being indexed.
  /// </summary>
  public class ApplySitecoreInboundFilterProcessor : AbstractAldevelInboundFilterProcessor
  {
    #region Constructors

    /// <summary>
    /// The parameterless constructor builds a real PipelineRunner; the other constructor lets a
    /// different runner handler be supplied.
    /// </summary>
    public ApplySitecoreInboundFilterProcessor()
      : this(new PipelineRunnerHandler(new PipelineRunner()))
    {
    }

    public ApplySitecoreInboundFilterProcessor(IPipelineRunnerHandler p_PipelineRunnerHandler)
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
        var args = new InboundIndexFilterArgs(p_Args.IndexableToIndex.SitecoreIndexableItem);

        s_Logger.Debug("Applying Sitecore inbound filter to item: " + p_Args.IndexableToIndex.Item?.Uri?.UrlString);
        m_PipelineRunnerHandler.RunPipeline(args);

        // ShouldExecute returns false for items that are already excluded, so the flag is false
        // when this line runs. The Sitecore result can therefore only set it to true or leave it
        // false.
        p_Args.IsExcluded = args.IsExcluded;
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
