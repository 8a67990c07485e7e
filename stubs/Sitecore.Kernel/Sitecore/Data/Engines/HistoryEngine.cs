// Stand-in for the host's Sitecore.Data.Engines.HistoryEngine: the change history of a database; every database keeps one in memory, and saving an item records it.
using System;
using Sitecore.Collections;
using Sitecore.Data.Items;
using Sitecore.Events;

namespace Sitecore.Data.Engines
{
    public class HistoryEngine
    {
        static HistoryEngine()
        {
            Event.Subscribe("item:saved", (sender, args) =>
            {
                var item = Event.ExtractParameter(args, 0) as Item;
                item?.Database?.Engines.HistoryEngine.Storage?.AddEntry(new HistoryEntry(HistoryCategory.Item, HistoryAction.Saved, item, item.ParentID, ""));
            });
        }

        /// <summary>Where the entries are kept; null when the database keeps no history.</summary>
        public HistoryStorage Storage { get; set; } = new HistoryStorage();

        public HistoryEntryCollection GetHistory(DateTime from, DateTime to)
        {
            return Storage == null ? new HistoryEntryCollection() : Storage.GetHistory(from, to);
        }
    }
}
