// Stand-in for the host's Sitecore.Data.Items.ItemLocking: the lock of an item, kept in its "__Lock" field as <r owner="domain\user" .../>.
using System.Text.RegularExpressions;

namespace Sitecore.Data.Items
{
    public class ItemLocking
    {
        private readonly Item m_Item;

        public ItemLocking(Item item)
        {
            m_Item = item;
        }

        /// <summary>The user holding the lock; empty when the item is not locked.</summary>
        public string GetOwner() => Regex.Match(m_Item["__Lock"], "owner=\"([^\"]*)\"").Groups[1].Value;
    }
}
