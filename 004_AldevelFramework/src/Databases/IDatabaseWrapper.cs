/*
 * Wraps a Sitecore Database. It covers a validity check, the name and properties, item creation by
 * path with an optional template, item and template lookup, indexable items, the root item and
 * query selection. SitecoreDatabase also exposes the wrapped Database itself.
 */
using Aldevel.Framework.Items;
using Sitecore.ContentSearch;
using Sitecore.Data;
using Sitecore.Globalization;
using System.Collections.Generic;

namespace Aldevel.Framework.Databases
{
    public interface IDatabaseWrapper
    {
        bool IsDatabaseValid();

        Database SitecoreDatabase { get; }

        string Name { get; }
        IDatabaseProperties Properties { get; }

        IItem CreateItemPath(string p_ItemPath);
        IItem CreateItemPath(string p_ItemPath, ITemplateItem p_Template);

        /// <summary>
        /// Item IDs are strings here, while GetIndexableItem takes a Sitecore ID.
        /// </summary>
        IItem GetItem(string p_ItemId);
        IItem GetItem(string p_ItemId, Language p_Language);

        ITemplateItem GetTemplateItem(string p_Path);

        IIndexable GetIndexableItem(ID p_ItemId);

        IItem GetRootItem();

        IEnumerable<IItem> SelectItems(string p_Query);
    }
}
