// Stand-in for the host's Sitecore.Data.Items.ItemChanges: the field changes of one edit of an item (handed to "item:saved").
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Sitecore.Data.Items
{
    public class ItemChanges
    {
        public ItemChanges(Item item, IList<FieldChange> changes)
        {
            Item = item;
            FieldChanges = new FieldChangeList(changes);
        }

        public Item Item { get; }

        public FieldChangeList FieldChanges { get; }

        public bool HasFieldsChanged => FieldChanges.Cast<FieldChange>().Any();

        public bool IsFieldModified(ID fieldId) => FieldChanges[fieldId] != null;

        /// <summary>The changes by field; a field changed twice shows its last change.</summary>
        public class FieldChangeList : IEnumerable
        {
            private readonly IList<FieldChange> m_Changes;

            internal FieldChangeList(IList<FieldChange> changes)
            {
                m_Changes = changes;
            }

            public FieldChange this[ID fieldId] => m_Changes.LastOrDefault(change => change.FieldID == fieldId);

            public IEnumerator GetEnumerator() => m_Changes.GroupBy(change => change.FieldID).Select(group => group.Last()).GetEnumerator();
        }
    }
}
