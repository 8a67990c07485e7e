/*
 * A plain mutable record of one document in a top result: its collection, source, source hash and
 * URI.
 */
namespace Aldevel.Framework.TopResults
{
    public class TopResultDocumentItem
    {
        public string CollectionName { get; set; }
        public string SourceName { get; set; }
        /// <summary>
        /// GetDocumentItemsBySourceHashes matches this value exactly against the given hashes.
        /// </summary>
        public string SourceHashCode { get; set; }
        public string Uri { get; set; }       
    }
}
