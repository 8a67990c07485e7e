/*
 * Link database queries: the referrers of an indexable or an item as IItemLink values, and whether
 * an item has external referrers, with an optional deep check.
 */
using System.Collections.Generic;
using Aldevel.Framework.Items;
using Sitecore.ContentSearch;

namespace Aldevel.Framework.Databases
{
    public interface ILinkDatabaseWrapper
    {
        IEnumerable<IItemLink> GetReferrers(IIndexable p_Item);

        IEnumerable<IItemLink> GetReferrers(IItem p_Item);

        bool HasExternalReferrers(IItem p_Item, bool p_Deep);
    }
}
