/*
 * Swaps the process-wide membership provider, role provider collection and role manager settings
 * of System.Web.Security for new Sitecore domain providers named "domains", using reflection on
 * private static fields, and writes the captured values back on Dispose. The old values are
 * captured when the instance is constructed, so if instances nest, each must be disposed before
 * the one created ahead of it to get the original providers back.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Web.Configuration;
using System.Web.Security;
using Sitecore.Security;

namespace Aldevel.Tests.Host
{
    /// <summary>
    /// The stand-in's membership and role providers made the process's own, as a site's web.config names them (outside ASP.NET the
    /// test sets them as that config would); the providers in place before come back on Dispose.
    /// </summary>
    internal sealed class StandInProviders : IDisposable
    {
        /// <summary>
        /// Reflection handles resolved once per process; GetField returns null if a field is not
        /// found by this name, and the first GetValue or SetValue would then throw.
        /// </summary>
        private static readonly FieldInfo s_RoleProviders = typeof(Roles).GetField("providersCollection", BindingFlags.Static | BindingFlags.NonPublic);
        private static readonly FieldInfo s_MembershipProvider = typeof(Membership).GetField("provider", BindingFlags.Static | BindingFlags.NonPublic);
        /// <summary>
        /// The live settings object that Roles reads, not a copy, so changes to Enabled and
        /// DefaultProvider here affect Roles right away.
        /// </summary>
        private readonly RoleManagerSection m_RoleConfig = (RoleManagerSection) typeof(Roles).GetField("config", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        private readonly bool m_RolesEnabled;
        private readonly string m_DefaultRoleProvider;
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the providers that
        /// were in place before the swap.
        /// </summary>
        private readonly object m_RoleProviders = s_RoleProviders.GetValue(null);
        private readonly object m_Membership = s_MembershipProvider.GetValue(null);

        public StandInProviders()
        {
            var roles = new DomainRoleProvider();
            roles.Initialize("domains", new NameValueCollection());
            m_RolesEnabled = m_RoleConfig.Enabled;
            m_DefaultRoleProvider = m_RoleConfig.DefaultProvider;
            // The default provider name must match the name passed to Initialize above, or Roles
            // would not resolve the new provider as its default.
            m_RoleConfig.Enabled = true;
            m_RoleConfig.DefaultProvider = "domains";
            s_RoleProviders.SetValue(null, new RoleProviderCollection { roles });
            var membership = new DomainMembershipProvider();
            membership.Initialize("domains", new NameValueCollection());
            s_MembershipProvider.SetValue(null, membership);
        }

        public void Dispose()
        {
            // Restores the same four values the constructor changed; a second call writes the same
            // values again.
            m_RoleConfig.Enabled = m_RolesEnabled;
            m_RoleConfig.DefaultProvider = m_DefaultRoleProvider;
            s_RoleProviders.SetValue(null, m_RoleProviders);
            s_MembershipProvider.SetValue(null, m_Membership);
        }
    }
}
