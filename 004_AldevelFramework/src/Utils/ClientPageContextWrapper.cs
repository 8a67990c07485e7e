/*
 * Resolves the item for a placeholder key from a layout definition through Sitecore's
 * Page.GetPlaceholderItem, using the wrapped database's underlying Sitecore database, and wraps
 * any result.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Sitecore.Client;

namespace Aldevel.Framework.Utils
{
    public class ClientPageContextWrapper : IClientPageContext
    {
        public IItem GetPlaceholderItem(string p_PlaceholderKey, IDatabaseWrapper p_Database, string p_LayoutDefinition)
        {
            Precondition.NotEmpty(p_PlaceholderKey, () => () => p_PlaceholderKey);
            Precondition.NotNull(p_Database, () => () => p_Database);
            Precondition.NotEmpty(p_LayoutDefinition, () => () => p_LayoutDefinition);

            var item = Page.GetPlaceholderItem(p_PlaceholderKey, p_Database.SitecoreDatabase, p_LayoutDefinition);


            // When Sitecore finds no item, null is returned rather than a wrapper around null, so
            // callers must check for it.
            if (item == null)
            {
                return null;
            }
            return new ItemWrapper(item);
        }
    }
}
