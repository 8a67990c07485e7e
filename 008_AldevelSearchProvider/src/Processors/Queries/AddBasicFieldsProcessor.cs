using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Pipelines;
using System.Reflection;
using CNL = Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Processors.Queries
{
  /// <summary>
  /// Processor to add basic Sitecore metadata fields to any document being queried for.
  /// </summary>
  public class AddBasicFieldsProcessor : IProcessor<AldevelQueryFieldPipelineArgs>
  {
    #region Methods

    /// <summary>
    /// Adds basic Sitecore fields to the returned query fields.
    /// </summary>
    /// <param name="p_Args">Event arguments containing the field names to add to the restricted query.</param>
    public void Process(AldevelQueryFieldPipelineArgs p_Args)
    {
      s_Logger.TraceEntering(nameof(Process));
      CNL.Precondition.NotNull(p_Args, () => p_Args);
      // These are appended without checking for duplicates; a later dedup step or the consumer
      // must tolerate repeated names.
      p_Args.FieldNames.Add("_id");
      p_Args.FieldNames.Add(MetadataNames.s_ID.OriginalFieldName);
      p_Args.FieldNames.Add("_uniqueid");
      p_Args.FieldNames.Add("_language");
      p_Args.FieldNames.Add("_latestversion");

      s_Logger.TraceExiting(nameof(Process));
    }

    #endregion

    #region Attributes

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    #endregion
  }
}
