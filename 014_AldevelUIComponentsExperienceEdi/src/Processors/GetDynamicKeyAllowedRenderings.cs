/*
 * Adds allowed renderings for placeholders whose key is dynamic, in the form
 * parent_dynamic_suffix. The key helper recovers the parent key, and the fetcher loads the
 * matching placeholder settings item for the current layout and device. Allowed controls then come
 * from two sources: the platform's own lookup for that item and the allowed-controls pipeline run
 * on it. When either source yields anything, the union is added to the renderings on the
 * arguments, and custom data records that allowed controls were specified.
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
  public class GetDynamicKeyAllowedRenderings : IProcessor<GetPlaceholderRenderingsArgs>
  {
    public const string ALLOWED_CONTROLS_SPECIFIED_KEY = "allowedControlsSpecified";

    private readonly IDynamicPlaceholderKeyHelper m_DynamicPlaceholderKeyHelper;
    private readonly IPlaceholderItemFetcher m_PlaceholderItemFetcher;
    private readonly IAllowedRenderingsHelper m_AllowedRenderingsHelper;
    private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
    
    /// <summary>
    /// The parameterless constructor pulls each dependency from the static service fetcher. The
    /// internal one takes the dependencies directly and rejects nulls.
    /// </summary>
    public GetDynamicKeyAllowedRenderings()
      : this(
        StaticExperienceEditorServiceFetcher.GetService<IDynamicPlaceholderKeyHelper>(),
        StaticExperienceEditorServiceFetcher.GetService<IAllowedRenderingsHelper>(),
        StaticExperienceEditorServiceFetcher.GetService<IPlaceholderItemFetcher>(),
        StaticExperienceEditorServiceFetcher.GetService<IPipelineRunnerHandler>())
    {
    }

    internal GetDynamicKeyAllowedRenderings(
      IDynamicPlaceholderKeyHelper p_DynamicPlaceholderKeyHelper,
      IAllowedRenderingsHelper p_AllowedRenderingsHelper,
      IPlaceholderItemFetcher p_PlaceholderItemFetcher,
      IPipelineRunnerHandler p_PipelineRunnerHandler)
    {
      Precondition.NotNull(p_DynamicPlaceholderKeyHelper, () => p_DynamicPlaceholderKeyHelper);
      Precondition.NotNull(p_AllowedRenderingsHelper, () => p_AllowedRenderingsHelper);
      Precondition.NotNull(p_PlaceholderItemFetcher, () => p_PlaceholderItemFetcher);
      Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);

      m_DynamicPlaceholderKeyHelper = p_DynamicPlaceholderKeyHelper;
      m_AllowedRenderingsHelper = p_AllowedRenderingsHelper;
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

      string underlyingPlaceholderSettingsKey;

      // Keys that are not dynamic, or whose settings item is missing, leave the arguments
      // untouched.
      if (m_DynamicPlaceholderKeyHelper.TryGetUnderlyingDynamicPlaceholderKey(p_Args.PlaceholderKey, out underlyingPlaceholderSettingsKey))
      {
        IAldevelIItem placeholderItem = m_PlaceholderItemFetcher.GetPlaceholderItem(underlyingPlaceholderSettingsKey,
                                                                                  p_Args.ContentDatabase,
                                                                                  p_Args.LayoutDefinition,
                                                                                  p_Args.DeviceId);

        if (placeholderItem != null)
        {
          // This is set as soon as a settings item exists, even if neither source then yields a
          // rendering.
          p_Args.HasPlaceholderSettings = true;

          bool allowedControlsSpecified;
          var renderings = m_AllowedRenderingsHelper.GetRenderings(placeholderItem, out allowedControlsSpecified);

          ResolvePlaceholderAllowedControlsArgs resolvePlaceholderAllowedControlsArgs = new ResolvePlaceholderAllowedControlsArgs(placeholderItem);
          m_PipelineRunnerHandler.RunPipeline(resolvePlaceholderAllowedControlsArgs);

          // Union drops duplicates between the platform lookup and the pipeline result. ToList
          // evaluates the deferred sequence once, so Any and the later Union do not repeat the
          // lookups.
          var allWanted = renderings.Union(resolvePlaceholderAllowedControlsArgs.AllowedControlsItems).ToList();
          
          if (allWanted.Any())
          {
            p_Args.PlaceholderRenderings = p_Args.PlaceholderRenderings.Union(allWanted);
            // The flag uses the same key as the referenced-renderings processor. ShowTree is
            // turned off only when a non-empty list was found.
            p_Args.CustomData[ALLOWED_CONTROLS_SPECIFIED_KEY] = true;
            p_Args.Options.ShowTree = false;
          }
        }
      }
    }
  }
}
