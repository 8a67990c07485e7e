/*
 * Collects the latest change per item and language under one branch of a Sitecore database, using
 * the history engine's entries between two dates. Entries are copied into a list and sorted newest
 * first. An entry is kept only if its lowercased path starts with the reference item's path. A
 * dictionary keyed by item id and language records the first match, so the newest entry wins. When
 * security changes are requested, a second pass over the same sorted list adds every descendant of
 * each qualifying item, but only for keys the first pass left empty, so direct changes take
 * priority over cascaded ones.
 */
using System;
using System.Collections.Generic;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Sitecore.Collections;
using Sitecore.Data;
using Sitecore.Data.Engines;
using Sitecore.Data.Items;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService
{
    // This class provides functions based on different sitecore changelog mechanisms
    public static class ChangeLogUtils
    {
        /// <summary>
        /// Compares the second entry to the first, which gives descending order by Created: entries
        /// made at 10:00 and 11:00 end up as 11:00, then 10:00.
        /// </summary>
        private static readonly Comparison<HistoryEntry> ms_HistoryComparison = (HistoryEntry entry1, HistoryEntry entry2) => entry2.Created.CompareTo( entry1.Created );

        /// <summary>
        /// The result holds one entry per item id and language; it is built from dictionary values,
        /// so callers should not rely on its order.
        /// </summary>
        public static List<ChangedItem> GetChangeLog( Database p_Database, Item p_ReferenceItem, DateTime p_From, DateTime p_To, bool p_IncludeSecurityChanges )
        {
            // These checks are compiled only into DEBUG builds; other builds do no argument
            // validation here.
            SitecoreAssert.NotNull( p_Database );
            SitecoreAssert.NotNull( p_Database.Engines.HistoryEngine.Storage );
            SitecoreAssert.NotNull( p_ReferenceItem );
            SitecoreAssert.Check( p_From <= p_To );

            Dictionary<string, ChangedItem> changes = new Dictionary<string, ChangedItem>();
            // Lowercasing and the trailing slash make the prefix test case-insensitive and
            // segment-aware: root /sitecore/content/home/ matches /sitecore/content/home/page/ and
            // the root itself, but not /sitecore/content/homepage/.
            string rootPath = p_ReferenceItem.Paths.FullPath.ToLower();
            if (!rootPath.EndsWith( "/" ))
            {
                rootPath += "/";
            }

            // The collection is copied into a List so it can be sorted with the comparison above.
            HistoryEntryCollection changeList = p_Database.Engines.HistoryEngine.GetHistory( p_From, p_To );
            List<HistoryEntry> historyEntries = new List<HistoryEntry>();

            foreach (HistoryEntry entry in changeList)
            {
                historyEntries.Add( entry );
            }

            historyEntries.Sort( ms_HistoryComparison );

            // Go through all changes
            foreach (HistoryEntry entry in historyEntries)
            {
                string path = entry.ItemPath.ToLower();
                if (!path.EndsWith( "/" ))
                {
                    path += "/";
                }

                // Is this under this part of the content tree
                if (path.StartsWith( rootPath ))
                {
                    // Only process this if we don't have a more recent change for this Item
                    string itemKey = entry.ItemId + ";" + entry.ItemLanguage.Name;
                    // The key separates languages, so one item edited in en and de keeps two
                    // entries, each the newest for its language.
                    if (!changes.ContainsKey( itemKey ))
                    {
                        changes.Add( itemKey, new ChangedItem( entry.EntryId.ToString(), (int)entry.Action,
                                                               entry.ItemId.ToString(), entry.ItemLanguage.Name,
                                                               entry.ItemVersion.Number, entry.ItemPath, entry.UserName,
                                                               entry.Created, entry.AdditionalInfo ) );
                    }
                }
            }

            // Should we add changes because of security changes
            if (p_IncludeSecurityChanges)
            {
                foreach (HistoryEntry entry in historyEntries)
                {
                    // Ignostic operation cannot trigger the rule change(can cause age inconsistency search result
                    // and sitecore  result when operation type is not definded. Not going to fixing in Sitecore side)
                    if (entry.Action != HistoryAction.Ignostic && entry.Action != HistoryAction.Add)
                    {
                        string path = entry.ItemPath.ToLower();
                        if (!path.EndsWith( "/" ))
                        {
                            path += "/";
                        }

                        // Is this under this part of the content tree
                        if (path.StartsWith( rootPath ))
                        {
                            // Descendants are taken from the item as it is now in the database,
                            // not from history; a null result skips the cascade.
                            Item item = p_Database.GetItem( entry.ItemId );
                            if (item != null)
                            {
                                // Cascade to all descendants
                                foreach (Item childItem in item.Axes.GetDescendants())
                                {
                                    // Cascaded entries use the descendant's id and current content
                                    // path. They take the language, action, user, time and info of
                                    // the source entry, and their version is -1.
                                    string itemKey = childItem.ID + ";" + entry.ItemLanguage.Name;
                                    if (!changes.ContainsKey( itemKey ))
                                    {
                                        changes.Add( itemKey, new ChangedItem( entry.EntryId.ToString(),
                                                                               (int)entry.Action,
                                                                               childItem.ID.ToString(),
                                                                               entry.ItemLanguage.Name, -1,
                                                                               childItem.Paths.ContentPath,
                                                                               entry.UserName, entry.Created,
                                                                               entry.AdditionalInfo ) );
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Copies the dictionary values into a new list for the caller.
            List<ChangedItem> relatedChangeList = new List<ChangedItem>();
            relatedChangeList.AddRange( changes.Values );
            return relatedChangeList;
        }
    }
}
