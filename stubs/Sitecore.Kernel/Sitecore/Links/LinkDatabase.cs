// Stand-in for the host's Sitecore.Links.LinkDatabase: finds the items whose field values name an item's id (scans the database; no link table).
using System;
using System.Linq;
using Sitecore.Data.Items;

namespace Sitecore.Links
{
    public class LinkDatabase
    {
        public virtual ItemLink[] GetReferrers(Item item)
        {
            if (item?.Database == null)
            {
                return new ItemLink[0];
            }
            var id = item.ID.ToString();
            return item.Database.GetAllItems(item.Language)
                .SelectMany(source => source.StoredFieldIds
                    .Where(fieldId => (source.GetValue(fieldId, false) ?? "").IndexOf(id, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Select(fieldId => new ItemLink(source.Database.Name, source.ID, fieldId, item.Database.Name, item.ID, item.Paths.FullPath)))
                .ToArray();
        }

        public virtual int GetReferenceCount(Item item) => GetReferrers(item).Length;

        /// <summary>True when an item outside this one (and, when deep, outside its descendants) refers to it or, when deep, to a descendant.</summary>
        public virtual bool HasExternalReferrers(Item item, bool deep)
        {
            var items = deep ? new[] { item }.Concat(item.Axes.GetDescendants()).ToList() : new[] { item }.ToList();
            var inside = items.Select(candidate => candidate.ID).ToList();
            return items.SelectMany(GetReferrers).Any(link => !inside.Contains(link.SourceItemID));
        }
    }
}
