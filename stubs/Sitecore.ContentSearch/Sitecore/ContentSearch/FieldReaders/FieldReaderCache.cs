// Stand-in for the host's Sitecore.ContentSearch.FieldReaders.FieldReaderCache: the reader found for each field, up to a number of entries.
using System.Collections.Concurrent;

namespace Sitecore.ContentSearch.FieldReaders
{
    public class FieldReaderCache
    {
        private readonly ConcurrentDictionary<string, FieldReader> readers = new ConcurrentDictionary<string, FieldReader>();
        private readonly long maxSize;

        public FieldReaderCache(string name, long maxSize)
        {
            Name = name;
            this.maxSize = maxSize;
        }

        public string Name { get; }

        public FieldReader Get(IIndexableDataField field)
        {
            return readers.TryGetValue(Key(field), out var reader) ? reader : null;
        }

        public void Add(IIndexableDataField field, FieldReader reader)
        {
            if (maxSize <= 0 || readers.Count < maxSize)
            {
                readers[Key(field)] = reader;
            }
        }

        private static string Key(IIndexableDataField field) => field.Id + "|" + field.TypeKey;
    }
}
