// Stand-in for the host's Sitecore.Diagnostics.AuditFormatter: writes an item for an audit entry.
using Sitecore.Data.Items;

namespace Sitecore.Diagnostics
{
    public static class AuditFormatter
    {
        public static string FormatItem(Item item) => item == null ? "null" : item.Database?.Name + ":" + item.Paths.FullPath + ", " + item.ID;
    }
}
