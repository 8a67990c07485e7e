// Stand-in for the host's history storage of a database: keeps the entries in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Collections;

namespace Sitecore.Data.Engines
{
    public class HistoryStorage
    {
        private readonly List<HistoryEntry> m_Entries = new List<HistoryEntry>();

        public void AddEntry(HistoryEntry entry)
        {
            lock (m_Entries) m_Entries.Add(entry);
        }

        /// <summary>The entries created from <paramref name="from"/> to <paramref name="to"/> (UTC), oldest first.</summary>
        public HistoryEntryCollection GetHistory(DateTime from, DateTime to)
        {
            var result = new HistoryEntryCollection();
            lock (m_Entries) result.AddRange(m_Entries.Where(entry => entry.Created >= from && entry.Created <= to));
            return result;
        }
    }
}
