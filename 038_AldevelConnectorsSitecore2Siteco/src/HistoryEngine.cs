using System;
using System.Collections.Generic;

using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService
{
    /// <summary>
    /// Provides simple History management.
    /// </summary>
    public class HistoryEngine
    {
        private string m_SitecoreDatabase;

        /// <summary>
        /// The database name is fixed per engine and passed to every history query it runs.
        /// </summary>
        public HistoryEngine(string p_SitecoreDatabase)
        {
            SitecoreAssert.NotNull(p_SitecoreDatabase);
            m_SitecoreDatabase = p_SitecoreDatabase;
        }

        /// <summary>
        /// Supplies the raw changed items for a database and time range; the engine only filters
        /// them.
        /// </summary>
        public delegate ChangedItem[] GetHistoryEntriesDelegate(string p_SiteCoreDatabase,DateTime p_From, DateTime p_To);

        /// <summary>
        /// Returns the <see cref="ChangedItem"/>s that have been changed in the provided history period.
        /// </summary>
        public ChangedItem[] GetHistory(GetHistoryEntriesDelegate p_HistoryEntriesDelegate, string p_ReferencedItemFullPath, DateTime p_From, DateTime p_To)
        {
            SitecoreAssert.NotNull(p_HistoryEntriesDelegate);
            SitecoreAssert.NotNull(p_ReferencedItemFullPath);
            SitecoreAssert.NotNull(p_From);
            SitecoreAssert.NotNull(p_To);

            // Equal bounds are allowed; only a range running backwards is rejected.
            if (p_To < p_From)
            {
                throw new InvalidOperationException(string.Format("Cannot GetHistory for invalid date range: from '{0}' to '{1}'", p_From, p_To));
            }
     
            // Matching is case-insensitive, so both paths are lowered before comparison.
            string lowerItemPath = p_ReferencedItemFullPath.ToLower();
            // Add a trailing slash to avoid false positives when items have similar root levels (i.e.: /sitecore/content/home & /sitecore/content/home2)
            if(!lowerItemPath.EndsWith("/"))
            {
                lowerItemPath += "/";
            }

            ChangedItem[] allUpdatedItems = p_HistoryEntriesDelegate(m_SitecoreDatabase, p_From, p_To);
            List<ChangedItem> updatedItems = new List<ChangedItem>();

            // Keeps the delegate's order; the referenced item itself matches too, because both
            // paths end in a slash.
            foreach (ChangedItem entry in allUpdatedItems)
            {
                // Entries with a null path would throw here.
                string itemPath = entry.Path.ToLower();
                if (!itemPath.EndsWith("/"))
                {
                    itemPath += "/";
                }
                // Filter out updated items which do not reside in the root tree.
                if (itemPath.StartsWith(lowerItemPath))
                {
                    updatedItems.Add(entry);
                }
            }
            return updatedItems.ToArray();
        }
    }
}
