// Stand-in for the host's Sitecore.Client.Page: finds the placeholder settings item of a placeholder key, first from the
// layout definition's <p key=".." md="{id}"/> entries, else under /sitecore/layout/Placeholder Settings by its "Placeholder Key" field.
using System;
using System.Linq;
using System.Xml.Linq;
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Sitecore.Client
{
    public static class Page
    {
        public static Item GetPlaceholderItem(string placeholderKey, Database database, string layoutDefinition)
        {
            string key = placeholderKey.Substring(placeholderKey.LastIndexOf('/') + 1);
            var entry = XDocument.Parse(layoutDefinition).Descendants("p")
                .FirstOrDefault(p => string.Equals((string)p.Attribute("key"), key, StringComparison.OrdinalIgnoreCase) && p.Attribute("md") != null);
            if (entry != null) {
                return database.GetItem((string)entry.Attribute("md"));
            }
            var folder = database.GetItem("/sitecore/layout/Placeholder Settings");
            return folder == null ? null : Find(folder, key);
        }

        private static Item Find(Item parent, string key)
        {
            foreach (Item child in parent.GetChildren(Collections.ChildListOptions.None)) {
                var found = string.Equals(child["Placeholder Key"], key, StringComparison.OrdinalIgnoreCase) ? child : Find(child, key);
                if (found != null) {
                    return found;
                }
            }
            return null;
        }
    }
}
