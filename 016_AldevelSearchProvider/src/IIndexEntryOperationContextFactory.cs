using Aldevel.Framework.Items;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider
{
    /// <summary>
    /// Clients that need a IndexEntryOperationContext should use this interface.
    /// </summary>
    public interface IIndexEntryOperationContextFactory
    {
        /// <summary>
        /// Returns the indexing operation context for the IndexableInfo passed. Some operations are handled during the Addition, Update, Delete code calls, some are handled within the indexing code (async fields etc).
        /// </summary>
        /// <param name="p_IndexableInfo">The indexable information.</param>
        /// <returns>The operation context for the indexer, used to determine if special processing is required, like updating the Siblings of a node that has been moved.</returns>
        IndexEntryOperationContext GetOperationContext(IIndexableInfo p_IndexableInfo);
    }
}
