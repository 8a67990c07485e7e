// Stand-in for the host's Sitecore.Data.Items.ItemSecurity: the access rules set on an item.
using Sitecore.Security.AccessControl;

namespace Sitecore.Data.Items
{
    public class ItemSecurity
    {
        private readonly Item m_Item;

        public ItemSecurity(Item item)
        {
            m_Item = item;
        }

        public AccessRuleCollection GetAccessRules() => new AccessRuleCollection(m_Item.AccessRules);

        public void SetAccessRules(AccessRuleCollection rules) => m_Item.AccessRules = new AccessRuleCollection(rules);
    }
}
