using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Pipelines;

namespace Aldevel.UI.Controls.Pipelines
{
  /// <summary>
  /// Arguments of the pipeline that replaces the tokens of a text for the current item.
  /// </summary>
  public class TextWithTokensPipelineArgs : AbstractAldevelPipelineArgs
  {
    private const string PIPELINE_NAME = "aldevelResolveTextWithTokens";

    public IItem CurrentItem { get; protected set; }

    public string Value { get; set; }

    public sealed override string PipelineName { get; protected set; }

    public override bool IsValid { get; set; }

    public TextWithTokensPipelineArgs(IItem p_CurrentItem, string p_Value)
    {
      Precondition.NotNull(p_CurrentItem, () => () => p_CurrentItem);
      Precondition.NotNull(p_Value, () => () => p_Value);

      CurrentItem = p_CurrentItem;
      Value = p_Value;
      PipelineName = PIPELINE_NAME;
    }
  }
}
