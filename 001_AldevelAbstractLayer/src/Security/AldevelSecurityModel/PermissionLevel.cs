/*
 * Groups the permission sets built from one rule source into a named level. It also answers the
 * two anonymous-access questions that the security utilities use to decide whether every set in a
 * level may be flagged to allow anonymous users.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.AbstractLayer.Security.AldevelSecurityModel
{
    /// <summary>
    /// Groups PermissionSets together with an id for debugging.
    /// </summary>
    public class PermissionLevel
    {
        private readonly List<PermissionSet> m_PermissionSets;

        public string Name { get; set; }
        public List<PermissionSet> PermissionSets { get { return m_PermissionSets; } }

        public PermissionLevel()
        {
            m_PermissionSets = new List<PermissionSet>();
        }

        public void AddPermissionSet(PermissionSet p_PermissionsSet)
        {
            Precondition.NotNull(p_PermissionsSet, () => p_PermissionsSet);
            m_PermissionSets.Add(p_PermissionsSet);
        }

        public bool HasAnonymousAllowedForAllSets()
        {
            // On a level with no sets, All returns true, so an empty level counts as allowing
            // anonymous users.
            return m_PermissionSets.All(set => set.AnonymousUserState == AnonymousUserState.Allowed);
        }

        public bool HasAnonymousDeniedSet()
        {
            return m_PermissionSets.Any(set => set.AnonymousUserState == AnonymousUserState.Denied);
        }
    }
}
