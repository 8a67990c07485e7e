using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore;
using Sitecore.ContentSearch;
using Sitecore.Data.Items;
using Sitecore.Links;
using System.Linq;

namespace Aldevel.Framework.Databases
{
    /// <summary>
    /// Thin wrapper over Globals.LinkDatabase, so link queries can be replaced in tests.
    /// </summary>
    public class LinkDatabaseWrapper : ILinkDatabaseWrapper
    {
        #region ILinkDatabaseWrapper Members

        /// <summary>
        /// Query the LinkDatabase to get all ItemLinks referring to the item.
        /// </summary>        
        /// <param name="p_Item">The item for that you want to obtain the ItemLinks</param>
        /// <returns>IEnumerable of ItemLinks</returns>
        public IEnumerable<IItemLink> GetReferrers(IIndexable p_Item)
        {
            Precondition.NotNull(p_Item, () => p_Item);

            // The 'as' cast gives null for any IIndexable that is not a SitecoreIndexableItem, and
            // that null is then passed to the link database.
            SitecoreIndexableItem item = p_Item as SitecoreIndexableItem;
            IEnumerable<ItemLink> itemLinks = Globals.LinkDatabase.GetReferrers((Item)item);
            // Select is lazy, so the wrappers are created on each enumeration of the result.
            return itemLinks.Select(link => new ItemLinkWrapper(link));
        }

        /// <summary>
        /// Query the LinkDatabase to get all ItemLinks referring to the item.
        /// </summary>
        /// <param name="p_Item">The item for that you want to obtain the ItemLinks</param>
        /// <returns>IEnumerable of ItemLinks</returns>
        public IEnumerable<IItemLink> GetReferrers(IItem p_Item)
        {
            Precondition.NotNull(p_Item, () => p_Item);
            // Converts the item to an indexable and reuses the overload above, so both paths share
            // one query.
            return GetReferrers(p_Item.ToIndexable());
        }

        /// <summary>
        /// Query the LinkDatabase to see if the item has any references from the items located in different databases. 
        /// </summary>
        /// <param name="p_Item"></param>
        /// <param name="p_Deep">
        ///  If set to  <c>true</c> - references will be checked for every item's version.
        /// </param>
        public bool HasExternalReferrers(IItem p_Item, bool p_Deep)
        {
            Precondition.NotNull(p_Item, () => p_Item);

            return Globals.LinkDatabase.HasExternalReferrers(p_Item.SitecoreItem, p_Deep);
        }
        #endregion
    }
}
