/*
 * Adds allowed renderings taken from the allowed-controls pipeline for placeholder keys used as
 * they are, with no dynamic-key parsing. The fetcher loads the placeholder settings item for the
 * key, layout and device. If one exists, the pipeline runs on it, and any items it collects are
 * united with the renderings already on the arguments.
 */
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Processor;
using Aldevel.UI.Components.ExperienceEditor.Dependencies;
using Aldevel.UI.Components.ExperienceEditor.Helpers;
using Aldevel.UI.Components.ExperienceEditor.Pipelines;
using Sitecore.Pipelines.GetPlaceholderRenderings;
using IAldevelIItem = Aldevel.Framework.Items.IItem;

namespace Aldevel.UI.Components.ExperienceEditor.Processors
{
  public class GetReferencedAllowedRenderings : IProcessor<GetPlaceholderRenderingsArgs>
  {
    /// <summary>
    /// This is the same key string as in GetDynamicKeyAllowedRenderings, so both processors set one
    /// custom data flag.
    /// </summary>
    public const string ALLOWED_CONTROLS_SPECIFIED_KEY = "allowedControlsSpecified";

    private readonly IPlaceholderItemFetcher m_PlaceholderItemFetcher;
    private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
    
    /// <summary>
    /// The parameterless constructor takes both dependencies from the static service fetcher. The
    /// internal one rejects nulls.
    /// </summary>
    public GetReferencedAllowedRenderings()
      : this(
        StaticExperienceEditorServiceFetcher.GetService<IPlaceholderItemFetcher>(),
        StaticExperienceEditorServiceFetcher.GetService<IPipelineRunnerHandler>())
    {
    }

    internal GetReferencedAllowedRenderings(
      IPlaceholderItemFetcher p_PlaceholderItemFetcher,
      IPipelineRunnerHandler p_PipelineRunnerHandler)
    {
      Precondition.NotNull(p_PlaceholderItemFetcher, () => p_PlaceholderItemFetcher);
      Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);

      m_PlaceholderItemFetcher = p_PlaceholderItemFetcher;
      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
    }

    public void Process(GetPlaceholderRenderingsArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      Process(new GetPlaceholderRenderingsArgsWrapper(p_Args));
    }

    public void Process(IGetPlaceholderRenderingsArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      IAldevelIItem placeholderItem = m_PlaceholderItemFetcher.GetPlaceholderItem(p_Args.PlaceholderKey,
                                                                                p_Args.ContentDatabase,
                                                                                p_Args.LayoutDefinition,
                                                                                p_Args.DeviceId);

      if (placeholderItem != null)
      {
        // This is marked even when the pipeline finds nothing, since a settings item was found.
        p_Args.HasPlaceholderSettings = true;

        ResolvePlaceholderAllowedControlsArgs allowedControlsArgs = new ResolvePlaceholderAllowedControlsArgs(placeholderItem);

        m_PipelineRunnerHandler.RunPipeline(allowedControlsArgs);
        
        // Only a non-empty result changes the renderings, sets the flag and turns off ShowTree.
        // Otherwise earlier values stay as they were.
        if (allowedControlsArgs.AllowedControlsItems.Any())
        {
          // Union keeps the existing renderings first and drops duplicates.
          p_Args.PlaceholderRenderings = p_Args.PlaceholderRenderings.Union(allowedControlsArgs.AllowedControlsItems);
          p_Args.CustomData[ALLOWED_CONTROLS_SPECIFIED_KEY] = true;
          p_Args.Options.ShowTree = false;
        }
      }
    }
  }
}
