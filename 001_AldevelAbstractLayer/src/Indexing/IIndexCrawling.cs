namespace Aldevel.AbstractLayer.Indexing
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines methods that interact with the index's crawling structure.
    /// </summary>
    public interface IIndexCrawling
    {
        /// <summary> 
        /// Get list of database names associated to the index. 
        /// </summary>
        /// <returns>An enumerable of databases names.</returns>
        IEnumerable<string> GetAssociatedDatabaseNames();
    }
}
