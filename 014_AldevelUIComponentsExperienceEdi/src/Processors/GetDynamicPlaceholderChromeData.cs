/*
 * Gives dynamic placeholders in the editor the name and description of the placeholder settings
 * item behind their parent key. For a placeholder chrome whose custom data carries a key, the key
 * helper strips the dynamic part and the chrome context supplies the page item's layout. The
 * client page context then finds the settings item in the page item's database, and its display
 * name and short description are written into the chrome data. Chromes that do not qualify, or
 * whose key or item cannot be resolved, pass through unchanged.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.ExperienceEditor.Dependencies;
using Aldevel.UI.Components.ExperienceEditor.Helpers;
using Sitecore.Pipelines.GetChromeData;
using IAldevelIItem = Aldevel.Framework.Items.IItem;

namespace Aldevel.UI.Components.ExperienceEditor.Processors
{
  public class GetDynamicPlaceholderChromeData : GetChromeDataProcessor
  {
    public const string PLACEHOLDER_CUSTOM_DATA_KEY = "placeHolderKey";
    public const string PLACEHOLDER_CHROME_TYPE = "placeholder";
    
    private readonly IDynamicPlaceholderKeyHelper m_DynamicPlaceholderKeyHelper;
    private readonly IChromeContext m_ChromeContext;
    private readonly IClientPageContext m_ClientPageContext;

    /// <summary>
    /// The parameterless constructor pulls dependencies from the static service fetcher. The
    /// internal one takes them directly and rejects nulls.
    /// </summary>
    public GetDynamicPlaceholderChromeData()
      : this(
        StaticExperienceEditorServiceFetcher.GetService<IDynamicPlaceholderKeyHelper>(),
        StaticExperienceEditorServiceFetcher.GetService<IChromeContext>(),
        StaticExperienceEditorServiceFetcher.GetService<IClientPageContext>())
    {
    }

    internal GetDynamicPlaceholderChromeData(
      IDynamicPlaceholderKeyHelper p_DynamicPlaceholderKeyHelper,
      IChromeContext p_ChromeContext,
      IClientPageContext p_ClientPageContext)
    {
      Precondition.NotNull(p_DynamicPlaceholderKeyHelper, () => p_DynamicPlaceholderKeyHelper);
      Precondition.NotNull(p_ChromeContext, () => p_ChromeContext);
      Precondition.NotNull(p_ClientPageContext, () => p_ClientPageContext);

      m_DynamicPlaceholderKeyHelper = p_DynamicPlaceholderKeyHelper;
      m_ChromeContext = p_ChromeContext;
      m_ClientPageContext = p_ClientPageContext;
    }

    /// <summary>
    /// Both overloads check ChromeData, so a platform call and a direct call through the wrapper
    /// interface fail the same way on missing data.
    /// </summary>
    public override void Process(GetChromeDataArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_Args.ChromeData, () => p_Args.ChromeData);

      Process(new GetChromeDataArgsWrapper(p_Args));
    }

    public void Process(IGetChromeDataArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_Args.ChromeData, () => p_Args.ChromeData);

      string underlyingPlaceholderKey;

      // The as cast yields null for a non-string value, which the helper treats as no match.
      if (IsDynamicPlaceholderCandidate(p_Args) &&
          m_DynamicPlaceholderKeyHelper.TryGetUnderlyingDynamicPlaceholderKey(p_Args.CustomData[PLACEHOLDER_CUSTOM_DATA_KEY] as string,
                                                                              out underlyingPlaceholderKey))
      {
        IAldevelIItem placeholderItem = GetPlaceholderItemForPlaceholderKey(p_Args.Item, underlyingPlaceholderKey);

        if (placeholderItem != null)
        {
          UpdateChromeDataWithItemInformation(p_Args.ChromeData, placeholderItem);
        }
      }
    }

    private bool IsDynamicPlaceholderCandidate(IGetChromeDataArgs p_Args)
    {
      // The checks run in order, so Item and CustomData are known to be non-null before
      // ContainsKey runs and before Process reads them.
      return p_Args.ChromeType.EqualsIgnoreCase(PLACEHOLDER_CHROME_TYPE)
          && p_Args.Item != null
          && p_Args.CustomData != null
          && p_Args.CustomData.ContainsKey(PLACEHOLDER_CUSTOM_DATA_KEY);
    }

    private IAldevelIItem GetPlaceholderItemForPlaceholderKey(IAldevelIItem p_Item, string p_PlaceholderKey)
    {
      string layout = m_ChromeContext.GetLayout(p_Item);

      return m_ClientPageContext.GetPlaceholderItem(p_PlaceholderKey, p_Item.Database, layout);
    }

    private void UpdateChromeDataWithItemInformation(IChromeData p_ChromeData, IAldevelIItem p_Item)
    {
      p_ChromeData.DisplayName = p_Item.DisplayName;

      string shortDescription = p_Item.Appearance.ShortDescription;

      // An empty short description keeps whatever expanded name the chrome already had.
      if (!string.IsNullOrEmpty(shortDescription))
      {
        p_ChromeData.ExpandedDisplayName = shortDescription;
      }
    }
  }
}
