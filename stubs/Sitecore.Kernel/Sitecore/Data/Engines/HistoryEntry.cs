// Stand-in for the host's Sitecore.Data.Engines.HistoryEntry: one recorded change of an item (its ID, language, version and path at that time).
using System;
using Sitecore.Data.Items;
using Sitecore.Globalization;

namespace Sitecore.Data.Engines
{
    public class HistoryEntry
    {
        public HistoryEntry(HistoryCategory category, HistoryAction action, Item item, ID itemParentId, string additionalInfo)
        {
            Category = category;
            Action = action;
            ItemId = item.ID;
            ItemParentId = itemParentId;
            ItemLanguage = item.Language;
            ItemVersion = item.Version;
            ItemPath = item.Paths.FullPath;
            UserName = Context.User?.Name ?? "";
            AdditionalInfo = additionalInfo;
        }

        public ID EntryId { get; } = ID.NewID;

        public HistoryCategory Category { get; }

        public HistoryAction Action { get; }

        public ID ItemId { get; }

        public ID ItemParentId { get; }

        public Language ItemLanguage { get; }

        public Version ItemVersion { get; }

        public string ItemPath { get; }

        public string UserName { get; }

        public string AdditionalInfo { get; }

        public DateTime Created { get; } = DateTime.UtcNow;
    }
}
