// Stand-in for the host's Sitecore.ContentSearch.IndexOperationsHelper: tells the text fields an index takes even when it doesn't index all fields.
using System;
using System.Linq;

namespace Sitecore.ContentSearch
{
    public static class IndexOperationsHelper
    {
        private static readonly string[] TextFieldTypes = { "text", "single-line text", "multi-line text", "rich text", "html", "memo" };

        public static bool IsTextField(IIndexableDataField field)
        {
            return field?.TypeKey != null && TextFieldTypes.Contains(field.TypeKey, StringComparer.OrdinalIgnoreCase);
        }
    }
}
