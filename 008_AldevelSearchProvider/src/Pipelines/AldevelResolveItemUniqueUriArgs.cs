/*
 * Carries an indexable into the unique URI pipeline, with ResolvedItemUri left empty for
 * processors to fill.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Pipelines;

namespace Aldevel.SearchProvider.Pipelines
{
  public class AldevelResolveItemUniqueUriArgs : AbstractAldevelPipelineArgs
  {
    private const string PIPELINE_NAME = "aldevelResolveItemUniqueUri";

    public IIndexableWrapper Indexable { get; private set; }

    public bool TargetSpecificVersion { get; set; }

    public string ResolvedItemUri { get; set; }

    public override bool IsValid { get; set; }

    public sealed override string PipelineName { get; protected set; }

    public AldevelResolveItemUniqueUriArgs(IIndexableWrapper p_Indexable)
    {
      Precondition.NotNull(p_Indexable, () => p_Indexable);
      this.Indexable = p_Indexable;
      this.PipelineName = PIPELINE_NAME;
      // Starts true; a caller or processor has to set it to false to change that.
      this.TargetSpecificVersion = true;
    }
  }
}
