/*
 * Inbound index filter arguments that also implement IAldevelPipelineArgs. They are built from an
 * IIndexableWrapper, whose underlying indexable goes to the Sitecore base, and start valid with a
 * fixed pipeline name.
 */
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Sitecore.ContentSearch.Pipelines.IndexingFilters;

namespace Aldevel.Framework.Pipelines
{
  public class AldevelSitecoreInboundFilterPipelineArgs : InboundIndexFilterArgs, IAldevelPipelineArgs
  {
    private const string PIPELINE_NAME = "aldevelSitecoreInboundFilterPipeline";

    public string PipelineName { get; protected set; }

    public bool IsValid { get; set; }

    /// <summary>
    /// p_Indexable is dereferenced in the base call before the body runs, so a null wrapper throws
    /// NullReferenceException.
    /// </summary>
    public AldevelSitecoreInboundFilterPipelineArgs(IIndexableWrapper p_Indexable)
      : base(p_Indexable.Indexable)
    {
      PipelineName = PIPELINE_NAME;
      IsValid = true;
    }
  }
}
