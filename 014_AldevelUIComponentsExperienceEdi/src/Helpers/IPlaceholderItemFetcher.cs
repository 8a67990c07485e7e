/*
 * Contract resolving a placeholder item from a key, a database wrapper, a layout definition string
 * and a Sitecore device ID.
 */
namespace Aldevel.UI.Components.ExperienceEditor.Helpers
{
    using Aldevel.Framework.Databases;
    using Aldevel.Framework.Items;

    using Sitecore.Data;

    public interface IPlaceholderItemFetcher
    {
        IItem GetPlaceholderItem(string p_PlaceholderKey, IDatabaseWrapper p_DatabaseWrapper, string p_LayoutDefinition, ID p_DeviceId);
    }
}
