// Stand-in for the host's Sitecore.Collections.SafeDictionary: a dictionary whose indexer returns the default value for a missing key.
using System.Collections.Generic;

namespace Sitecore.Collections
{
    public class SafeDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public SafeDictionary()
        {
        }

        public SafeDictionary(IEqualityComparer<TKey> comparer) : base(comparer)
        {
        }

        public new TValue this[TKey key]
        {
            get { return key != null && TryGetValue(key, out var value) ? value : default(TValue); }
            set { base[key] = value; }
        }

        public void AddRange(IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        {
            foreach (var pair in pairs)
            {
                this[pair.Key] = pair.Value;
            }
        }

        public bool ReadOnly { get; set; }

        public TKey[] ToKeyArray()
        {
            return new List<TKey>(Keys).ToArray();
        }

        public TValue[] ToValueArray()
        {
            return new List<TValue>(Values).ToArray();
        }
    }
}
