/*
 * Checks that the permissions provider turns an item's read rules, and its parent's, into a
 * security model of permission levels and identities. The constructor writes a temporary config
 * with an extranet domain holding two roles and two users, resets DomainManager so the domains are
 * read again, and creates StandInProviders. Dispose tears the providers down, reloads the earlier
 * root if it has a config, and resets the domains again. Describe flattens the model into one
 * string per permission set, so the whole model is compared in a single assertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aldevel.AbstractLayer.Security;
using Aldevel.AbstractLayer.Security.AldevelSecurityModel;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Items;
using Aldevel.SearchProvider.Documents;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Security.AccessControl;
using Sitecore.Security.Accounts;
using Sitecore.Security.Domains;
using Aldevel.Tests.Host;
using Xunit;

namespace Aldevel.Tests.Cloud
{
    /// <summary>
    /// An item's access rules, and its parent's, turned into identities by the permissions provider, on the
    /// stand-in's users and roles (read from the host config through the membership and role providers).
    /// </summary>
    public class PermissionsProviderTests : IDisposable
    {
        /// <summary>
        /// Read when the instance is built, before the constructor loads its own root, so Dispose
        /// can restore it.
        /// </summary>
        private readonly string m_PreviousRoot = Factory.SiteRoot;
        private readonly StandInProviders m_Providers;

        public PermissionsProviderTests()
        {
            string root = Path.Combine(Path.GetTempPath(), "permissions-" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "App_Config"));
            File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><domains><domain name=\"extranet\"><role name=\"Members\" /><role name=\"Visitors\" />"
                + "<user name=\"Anonymous\" roles=\"extranet\\Visitors\" /><user name=\"bob\" roles=\"extranet\\Members\" /></domain></domains></sitecore>");
            Factory.Load(root);
            // The reset follows Factory.Load so that the domains come from the new config.
            DomainManager.Reset();
            m_Providers = new StandInProviders();
        }

        public void Dispose()
        {
            m_Providers.Dispose();
            if (File.Exists(Path.Combine(m_PreviousRoot, "App_Config", "Sitecore.config")))
                Factory.Load(m_PreviousRoot);
            DomainManager.Reset();
        }

        private static AccessRule Read(Account p_Account, SecurityPermission p_Permission)
        {
            // Every rule in the test grants or denies item read with PropagationType.Any.
            return AccessRule.Create(p_Account, AccessRight.ItemRead, PropagationType.Any, p_Permission);
        }

        private static IEnumerable<string> Describe(SecurityModel p_Model)
        {
            // Level name, then " +identity/type" for each allowed identity, " -identity/type" for
            // each denied one, and " anonymous" when the set allows anonymous; for example "Item :
            // User Level: -extranet\bob/User".
            return p_Model.PermissionLevels.SelectMany(level => level.PermissionSets.Select(set => level.Name + ":"
                + string.Concat(set.AllowedIdentities.Select(identity => " +" + identity.Identity + "/" + identity.Type))
                + string.Concat(set.DeniedIdentities.Select(identity => " -" + identity.Identity + "/" + identity.Type))
                + (set.AllowAnonymous ? " anonymous" : "")));
        }

        [Fact]
        public void GetSecurityModel_TurnsItemAndParentRulesIntoIdentities_SkipsMissingAccounts_AndLetsAnonymousThroughItsRole()
        {
            // A unique database name on each run, so items from another run are never mixed in.
            var database = new Database("permissions-" + Guid.NewGuid().ToString("N"));
            Item content = database.AddItem(new Item(ID.NewID, "content", ID.NewID, ID.Null, database));
            Item home = database.AddItem(new Item(ID.NewID, "home", ID.NewID, content.ID, database));
            // content is home's parent, and its only rule allows Visitors.
            content.Security.SetAccessRules(new AccessRuleCollection { Read(Role.FromName("extranet\\Visitors"), SecurityPermission.AllowAccess) });
            // extranet\Gone is not declared in the config, so the expected model leaves it out.
            home.Security.SetAccessRules(new AccessRuleCollection {
                Read(User.FromName("extranet\\bob", true), SecurityPermission.DenyAccess),
                Read(Role.FromName("extranet\\Members"), SecurityPermission.AllowAccess),
                Read(Role.FromName("extranet\\Gone"), SecurityPermission.AllowAccess)
            });
            AccessRulesHierarchy rules = new AccessRulesHierarchyFactory(new IndexableAccountFactory()).CreateAccessRulesHierarchy(new ItemWrapper(home));
            // Anonymous users map to extranet\Anonymous, whose role is Visitors, which is why the
            // parent's Visitors set is expected to allow anonymous.
            IPermissionsProvider provider = new PermissionsProviderFactory().CreateProvider(new SecurityConfiguration { IndexPermissions = true, AnonymousUsers = "extranet\\Anonymous" }, true);

            // extranet\bob is the second argument, and the expected model shows him at the Owner
            // Level.
            SecurityModel model = provider.GetSecurityModel(rules, "extranet\\bob");

            Assert.IsType<PermissionsProvider>(provider);
            // Expected order: administrators, item user, item role, parent role, owner; bob is
            // denied at user level and allowed as owner.
            Assert.Equal(new[] {
                "Administrator Level: +aldevel_SitecoreAdministrators/Group",
                "Item : User Level: -extranet\\bob/User",
                "Item : Role Level: +extranet\\Members/Group",
                "Parent : 1 Role Level: +extranet\\Visitors/Group anonymous",
                "Owner Level: +extranet\\bob/User"
            }, Describe(model));
        }
    }
}
