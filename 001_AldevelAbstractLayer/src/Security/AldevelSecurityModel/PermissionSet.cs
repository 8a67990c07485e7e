/*
 * Holds the allowed and denied identities of one set, plus two separate anonymous flags.
 * AnonymousUserState records what the rules said, while AllowAnonymous is the final decision, set
 * later by the security utilities.
 */
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.AbstractLayer.Security.AldevelSecurityModel
{
    /// <summary>
    /// Contains both allowed en denied identities for an item.
    /// </summary>
    public class PermissionSet
    {
        public string Name { get; set; }
        public bool AllowAnonymous { get; set; }
        public List<IdentityModel> AllowedIdentities { get; set; }
        public AnonymousUserState AnonymousUserState { get; set; }
        public List<IdentityModel> DeniedIdentities { get; set; }

        public bool HasMembers
        {
            get
            {
                // Counts identities only, so a set whose sole content is AllowAnonymous or an
                // anonymous state reports no members.
                return AllowedIdentities.Any() || DeniedIdentities.Any();
            }
        }

        public PermissionSet()
        {
            AllowedIdentities = new List<IdentityModel>();
            DeniedIdentities = new List<IdentityModel>();
            AllowAnonymous = false;
            AnonymousUserState = AnonymousUserState.Undefined;
        }
    }
}
