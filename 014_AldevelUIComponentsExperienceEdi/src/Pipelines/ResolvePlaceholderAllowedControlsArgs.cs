/*
 * Defines the argument object for the allowed-controls pipeline. The constructor rejects a null
 * settings item, fixes the pipeline name and marks the arguments valid, so a freshly built
 * instance can be run at once.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Pipelines;

using IAldevelIItem = Aldevel.Framework.Items.IItem;

namespace Aldevel.UI.Components.ExperienceEditor.Pipelines
{
  /// <summary>
  /// Carries one placeholder settings item through the aldevelResolvePlaceholderAllowedControls
  /// pipeline and collects allowed controls for it.
  /// </summary>
  public class ResolvePlaceholderAllowedControlsArgs : AbstractAldevelPipelineArgs
  {
    private const string PIPELINE_NAME = "aldevelResolvePlaceholderAllowedControls";

    public sealed override string PipelineName { get; protected set; }

    public sealed override bool IsValid { get; set; }

    public IAldevelIItem PlaceholderItem { get; private set; }

    public IList<IAldevelIItem> AllowedControlsItems { get; set; }

    public ResolvePlaceholderAllowedControlsArgs(IAldevelIItem p_PlaceholderItem)
    {
      Precondition.NotNull(p_PlaceholderItem, () => p_PlaceholderItem);

      PipelineName = PIPELINE_NAME;
      IsValid = true;

      PlaceholderItem = p_PlaceholderItem;
      // An empty, non-null list lets processors Union into it and lets callers call Any without
      // null checks.
      AllowedControlsItems = new List<IAldevelIItem>();
    }
  }
}
