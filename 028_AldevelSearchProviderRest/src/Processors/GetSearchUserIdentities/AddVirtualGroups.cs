/*
 * For a virtual active user, replaces that user's own User identity with one Role identity per
 * role the user holds. Each role identity copies the security provider name of the replaced
 * identity. Matching is by case-insensitive name and User type. Nothing changes for non-virtual
 * users or when no matching user identity is in the list.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Security;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Rest.Pipelines;

namespace Aldevel.SearchProvider.Rest.Processors.GetSearchUserIdentities
{
  public class AddVirtualGroups : IProcessor<GetSearchUserIdentitiesArgs>
  {
    public void Process(GetSearchUserIdentitiesArgs p_Args)
    {
      Precondition.NotNull(() => p_Args);

      if (p_Args.ActiveUser.IsVirtual)
      {
        var currentUserIdentity = p_Args.Identities.FirstOrDefault(user => IsExpectedUser(user, p_Args.ActiveUser.Name));
        if (currentUserIdentity != null)
        {
          // The query is lazy and is enumerated by the loop below, so it reads ActiveUser.Roles at
          // that point. Role identities go after the existing entries.
          var virtualRoleIdentityList = from role in p_Args.ActiveUser.Roles
                                        select new Identity
                                          {
                                            Name = role.Name,
                                            SecurityProviderName = currentUserIdentity.SecurityProviderName,
                                            Type = IdentityType.Role
                                          };

          foreach (var roleIdentity in virtualRoleIdentityList)
          {
            p_Args.Identities.Add(roleIdentity);
          }

          // Removal happens after the roles are added. The new entries cannot match because
          // IsExpectedUser also requires type User.
          RemoveVirtualUser(p_Args.Identities, p_Args.ActiveUser.Name);
        }
      }
    }

    private void RemoveVirtualUser(IList<Identity> p_Identities, string p_VirtualUserName)
    {
      // Only the first match is removed, which is the same entry FirstOrDefault found. Returning
      // right after RemoveAt avoids continuing over shifted indices.
      for (var i = 0; i < p_Identities.Count; i++)
      {
        if (IsExpectedUser(p_Identities[i], p_VirtualUserName))
        {
          p_Identities.RemoveAt(i);
          return;
        }
      }
    }

    private bool IsExpectedUser(Identity p_Identity, string p_ExpectedUserName)
    {
      return p_Identity.Name.EqualsIgnoreCase(p_ExpectedUserName) && p_Identity.Type == IdentityType.User;
    }
  }
}
