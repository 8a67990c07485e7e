// Stand-in for the host's Sitecore.Collections.HistoryEntryCollection: a list of history entries.
using System.Collections.Generic;
using Sitecore.Data.Engines;

namespace Sitecore.Collections
{
    public class HistoryEntryCollection : List<HistoryEntry>
    {
    }
}
