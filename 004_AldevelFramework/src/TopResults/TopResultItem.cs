/*
 * Holds a top-result entry for one item in one language and database, with its document list and
 * query strings, and filters documents by source hash. The parameterless constructor starts with
 * empty lists and leaves the other properties unset. The full constructor checks every argument
 * and stores the given lists themselves rather than copies.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Sitecore.Data;
using Sitecore.Globalization;

namespace Aldevel.Framework.TopResults
{
    public class TopResultItem
    {
        public List<TopResultDocumentItem> DocumentItems { get; private set; }
        public string DatabaseName { get; set; }
        public ID ItemId { get; set; }
        public Language Language { get; set; }
        public List<string> Queries { get; private set; }

        public TopResultItem()
        {
            Queries = new List<string>();
            DocumentItems = new List<TopResultDocumentItem>();
        }

        public TopResultItem(string p_DatabaseName, ID p_ItemId, Language p_Language, List<TopResultDocumentItem> p_DocumentItems, List<string> p_Queries)
        {
            Precondition.NotEmpty(p_DatabaseName, () => p_DatabaseName);
            Precondition.NotNull(p_ItemId, () => p_ItemId);
            Precondition.NotNull(p_Language, () => p_Language);
            Precondition.NotNull(p_DocumentItems, () => p_DocumentItems);
            Precondition.NotNull(p_Queries, () => p_Queries);

            DatabaseName = p_DatabaseName;
            ItemId = p_ItemId;
            Language = p_Language;
            DocumentItems = p_DocumentItems;
            Queries = p_Queries;
        }

        public IEnumerable<TopResultDocumentItem> GetDocumentItemsBySourceHashes(IEnumerable<string> p_SourceHashes)
        {
            Precondition.NotNull(p_SourceHashes, () => p_SourceHashes);

            // Contains is evaluated on the given sequence once per document, so a lazy sequence is
            // enumerated again for each one. The result is itself lazy and reads DocumentItems
            // only when enumerated. Hashes are compared with default string equality, which is
            // case-sensitive.
            return DocumentItems.Where(item => p_SourceHashes.Contains(item.SourceHashCode));
        }
    }
}
