/*
 * Result of a dictionary merge: the merged labels by key, plus the keys found in conflict.
 */
using System.Collections.Generic;

namespace Aldevel.UI.Core.Strings
{
    public class LocalizedStringsModel
    {
        public IDictionary<string, string> Labels
        { get; set; }
        public IEnumerable<string> ConflictingDictionaryEntries
        { get; set; }
    }
}
