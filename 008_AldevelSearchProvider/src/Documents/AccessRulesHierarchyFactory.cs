/*
 * Turns an item's security settings into an AccessRulesHierarchy for indexing. The item's own
 * read-relevant rules become child rules, and the rules of each ancestor security level become
 * parent rules. Both public overloads end in GetItemSecurityDetails, which calls
 * GetIndexableRulesFromAccessRules once per level as it walks upward through Security.Parent. That
 * method keeps only item-read and wildcard rules. It resolves each rule's account through the
 * injected IIndexableAccountFactory and converts the rule's enums to their indexable counterparts
 * by member name.
 */
using System;
using System.Collections.Generic;
using Aldevel.AbstractLayer.Security;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Sitecore.Diagnostics;

namespace Aldevel.SearchProvider.Documents
{
    public class AccessRulesHierarchyFactory : IAccessRulesHierarchyFactory
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IIndexableAccountFactory m_IndexableAccountFactory;

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException"><paramref name="p_IndexableAccountFactory"/> cannot be null</exception>
        public AccessRulesHierarchyFactory(IIndexableAccountFactory p_IndexableAccountFactory)
        {
            // The account factory is required by every rule conversion, so a null factory is
            // rejected here rather than on first use.
            Precondition.NotNull(p_IndexableAccountFactory, () => () => p_IndexableAccountFactory);
            m_IndexableAccountFactory = p_IndexableAccountFactory;
        }

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException">p_SitecoreIndexableItem.Item cannot be null.</exception>
        public AccessRulesHierarchy CreateAccessRulesHierarchy(IIndexableWrapper p_SitecoreIndexableItem)
        {
            // Only unwraps the wrapper; the null check on the item happens in the IItem overload.
            return CreateAccessRulesHierarchy(p_SitecoreIndexableItem.Item);
        }

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException"><paramref name="p_Item" /> cannot be null.</exception>
        public AccessRulesHierarchy CreateAccessRulesHierarchy(IItem p_Item)
        {
            s_Logger.TraceEntering("CreateAccessRulesHierarchy");

            Precondition.NotNull(p_Item, () => () => p_Item);
            AccessRulesHierarchy accessRulesHierarchy = GetItemSecurityDetails(p_Item);

            s_Logger.TraceExiting("CreateAccessRulesHierarchy");
            return accessRulesHierarchy;
        }

        private AccessRulesHierarchy GetItemSecurityDetails(IItem p_Item)
        {
            s_Logger.TraceEntering("GetItemSecurityDetails");

            Precondition.NotNull(p_Item, () => () => p_Item);
            AccessRulesHierarchy rulesHierarchy = new AccessRulesHierarchy();

            // The item's own security level is added once, as child rules, before any ancestor is
            // visited.
            rulesHierarchy.AddChildRules(GetIndexableRulesFromAccessRules(p_Item.Security));

            // Walks from the immediate parent up until Parent is null, nearest ancestor first. For
            // an item with a parent and a grandparent, this makes one AddChildRules call, then
            // AddParentRules for the parent, then for the grandparent.
            for (IItemSecurity itemSecurity = p_Item.Security.Parent; itemSecurity != null; itemSecurity = itemSecurity.Parent)
            {
                rulesHierarchy.AddParentRules(GetIndexableRulesFromAccessRules(itemSecurity));
            }

            s_Logger.TraceExiting("GetItemSecurityDetails");
            return rulesHierarchy;
        }

        private IEnumerable<IndexableReadAccessRule> GetIndexableRulesFromAccessRules(IItemSecurity p_ItemSecurity)
        {
            s_Logger.TraceEntering("GetIndexableRulesFromAccessRules");
            Assert.IsNotNull(p_ItemSecurity, "The Sitecore item must not be null when creating indexable access rules.");
            // Collecting into a HashSet drops rules that compare equal under
            // IndexableReadAccessRule's equality, so the same rule is added once per level.
            HashSet<IndexableReadAccessRule> returnedRule = new HashSet<IndexableReadAccessRule>();

            foreach (var rule in p_ItemSecurity.GetAccessRules())
            {
                // Any other access right is skipped, so only rules that can grant or deny reading
                // reach the index.
                if (rule.AccessRight.IsItemRead() || rule.AccessRight.IsWildcard())
                {
                    // The account is first adjusted relative to the security level being read,
                    // then converted to its indexable form.
                    var account = m_IndexableAccountFactory.CreateAccountFromSitecoreAccount(m_IndexableAccountFactory.GetAccountAccordingToItem(rule.Account,
                                                                                                                                                 p_ItemSecurity));
                    // Each Enum.Parse maps by member name, so every source enum value's name must
                    // exist in the matching indexable enum; otherwise Enum.Parse throws
                    // ArgumentException and the whole hierarchy fails.
                    IndexableReadAccessRule dawt = new IndexableReadAccessRule
                    {
                        PropagationType = (IndexablePropagationType) Enum.Parse(typeof (IndexablePropagationType), rule.PropagationType.ToString()),
                        Account = account,
                        PermissionType = (IndexablePermissionType) Enum.Parse(typeof (IndexablePermissionType), rule.PermissionType.ToString()),
                        SecurityPermission = (IndexableSecurityPermission) Enum.Parse(typeof (IndexableSecurityPermission), rule.SecurityPermission.ToString())
                    };

                    returnedRule.Add(dawt);
                }
            }

            s_Logger.TraceExiting("GetIndexableRulesFromAccessRules");
            return returnedRule;
        }
    }
}
