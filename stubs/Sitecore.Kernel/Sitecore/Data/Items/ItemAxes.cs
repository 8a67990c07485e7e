// Stand-in for the host's Sitecore.Data.Items.ItemAxes: an item's place in the tree (ancestors, descendants).
using System.Collections.Generic;
using System.Linq;

namespace Sitecore.Data.Items
{
    public class ItemAxes
    {
        private readonly Item m_Item;

        public ItemAxes(Item item)
        {
            m_Item = item;
        }

        public bool IsAncestorOf(Item item)
        {
            for (var current = item?.Parent; current != null; current = current.ParentID.IsNull ? null : current.Parent)
            {
                if (current.ID == m_Item.ID) return true;
            }
            return false;
        }

        public bool IsDescendantOf(Item item) => new ItemAxes(item).IsAncestorOf(m_Item);

        public Item[] GetDescendants()
        {
            var result = new List<Item>();
            var pending = new Stack<Item>(m_Item.GetChildren());
            while (pending.Count > 0)
            {
                var item = pending.Pop();
                result.Add(item);
                foreach (var child in item.GetChildren()) pending.Push(child);
            }
            return result.ToArray();
        }

        public Item[] GetAncestors()
        {
            var result = new List<Item>();
            for (var current = m_Item.ParentID.IsNull ? null : m_Item.Parent; current != null; current = current.ParentID.IsNull ? null : current.Parent)
            {
                result.Insert(0, current);
            }
            return result.ToArray();
        }
    }
}
