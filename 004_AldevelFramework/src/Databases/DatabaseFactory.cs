using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore.Data;

namespace Aldevel.Framework.Databases
{
    /// <summary>
    /// The content database factory that can be injected.
    /// </summary>
    public class DatabaseFactory : IDatabaseFactory
    {
        /// <summary>
        /// Gets the item by the given item URI.
        /// </summary>
        /// <param name="p_ItemUri">The item URI.</param>
        /// <returns>The item.</returns>
        /// <exception cref="System.ArgumentNullException">If p_ItemUri is null.</exception>
        /// <exception cref="System.ArgumentException">If p_ItemUri isn't an instance of Sitecore ItemUri.</exception>
        public IItem GetItem(IItemUri p_ItemUri)
        {
            Precondition.NotNull(p_ItemUri, () => p_ItemUri);
            Precondition.InstanceOf<ItemUriWrapper>(p_ItemUri, () => p_ItemUri);

            Sitecore.Data.Items.Item scItem = Sitecore.Data.Database.GetItem(p_ItemUri.SitecoreItemUri);

            if (scItem == null)
            {
                return null;
            }

            return new ItemWrapper(scItem);
        }
    }
}
