/*
 * Carries the current item and the text whose tokens the resolve-with-tokens processors rewrite in
 * turn. Each processor reads Value and writes the rewritten text back, so later processors see
 * earlier replacements.
 */
using System;
using System.Linq.Expressions;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Pipelines;

namespace Aldevel.UI.PipelineProcessors.ResolveTextWithTokens
{
  /// <summary>
  /// Resolve the string with tokens for the current item.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class TextWithTokensPipelineArgs : AbstractAldevelPipelineArgs
  {
    /// <summary>
    /// Fixed name reported through PipelineName.
    /// </summary>
    private const string PIPELINE_NAME = "aldevelResolveTextWithTokens";

    public IItem CurrentItem { get; protected set; }

    public string Value { get; set; }

    /// <summary>
    /// Sealed, so derived argument types cannot change the pipeline name.
    /// </summary>
    public sealed override string PipelineName { get; protected set; }

    /// <summary>
    /// Not set by the constructor, so it starts as false.
    /// </summary>
    public override bool IsValid { get; set; }

    public TextWithTokensPipelineArgs(IItem p_CurrentItem, string p_Value)
    {
      Precondition.NotNull(p_CurrentItem, () => () => p_CurrentItem);
      // Null text is rejected, so processors can call string operations on Value without checks.
      Precondition.NotNull(p_Value, () => () => p_Value);

      CurrentItem = p_CurrentItem;
      Value = p_Value;
      PipelineName = PIPELINE_NAME;
    }
  }
}
