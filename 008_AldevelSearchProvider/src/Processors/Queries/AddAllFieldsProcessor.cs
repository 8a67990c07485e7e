using Aldevel.Framework;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Pipelines;
using System.Reflection;
using CNL = Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Processors.Queries
{

  /// <summary>
  /// Tells the framework to return all metadata for all queries being created.
  /// Otherwise, only the generic Sitecore metadata will be returned.
  /// </summary>
  public class AddAllFieldsProcessor : IProcessor<AldevelQueryFieldPipelineArgs>
  {
    #region Public said methods

    /// <summary>
    /// Processes the query field pipeline arguments.
    /// </summary>
    /// <param name="p_Args">The query field pipeline arguments.</param>
    public void Process(AldevelQueryFieldPipelineArgs p_Args)
    {
      s_Logger.TraceEntering(nameof(Process));
      CNL.Precondition.NotNull(p_Args, () => p_Args);

      // Once every field is requested, no later field-adding processor has anything to contribute.
      p_Args.ReturnAllFields = true;
      // Aborting stops the rest of the field pipeline, so this processor must sit before any
      // processor whose field list should still apply.
      p_Args.AbortPipeline();

      s_Logger.TraceExiting(nameof(Process));
    }

    #endregion

    #region Attributes

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    #endregion
  }
}
