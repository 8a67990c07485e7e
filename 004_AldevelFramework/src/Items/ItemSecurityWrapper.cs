/*
 * Wraps an item's security together with its statistics and links to a security wrapper for the
 * parent, so callers can walk up the tree. Access rules come back as AccessRuleWrapper objects.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Items
{
    using Sitecore.Data.Items;
    using Sitecore.Security.AccessControl;
    using System.Collections.Generic;
    using System.Linq;

    public class ItemSecurityWrapper : IItemSecurity
    {
        private readonly ItemSecurity m_ItemSecurity;

        public IItemStatistics Statistics { get; private set; }

        public IItemSecurity Parent { get; private set; }

        public ItemSecurityWrapper(Item p_Item)
        {
            Precondition.NotNull(p_Item, () => () => p_Item);
            m_ItemSecurity = p_Item.Security;

            Statistics = new ItemStatisticsWrapper(p_Item.Statistics, p_Item.Fields);

            // Parents are wrapped eagerly and recursively, so constructing one wrapper builds the
            // chain for every ancestor. At the root, Parent stays null.
            if (p_Item.Parent != null)
            {
                Parent = new ItemSecurityWrapper(p_Item.Parent);
            }
        }

        public IEnumerable<IAccessRule> GetAccessRules()
        {
            return m_ItemSecurity.GetAccessRules()
                .Select(rule => new AccessRuleWrapper(rule));
        }
    }
}
