/*
 * Try-pattern contract: for a placeholder key, reports success and outputs the underlying dynamic
 * placeholder key.
 */
namespace Aldevel.UI.Components.ExperienceEditor.Helpers
{
    public interface IDynamicPlaceholderKeyHelper
    {
        bool TryGetUnderlyingDynamicPlaceholderKey(string p_PlaceholderKey, out string p_UnderlyingPlaceholderKey);
    }
}
