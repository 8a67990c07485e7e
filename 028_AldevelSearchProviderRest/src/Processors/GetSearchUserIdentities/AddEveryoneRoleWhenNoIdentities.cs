/*
 * Pipeline step that falls back to the everyone role when earlier steps left the identity list
 * empty. It adds that role as a single Role identity tagged with the args' Sitecore security
 * provider name. The parameterless constructor builds a RolesInRolesManagerWrapper, and the
 * internal one accepts any IRolesInRolesManager.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Security;
using Aldevel.SearchProvider.Rest.Pipelines;

namespace Aldevel.SearchProvider.Rest.Processors.GetSearchUserIdentities
{
  public class AddEveryoneRoleWhenNoIdentities : IProcessor<GetSearchUserIdentitiesArgs>
  {
    // Constants ---------------------------------------------------------------
    private readonly IRolesInRolesManager m_RolesManager;

    // Constructors ------------------------------------------------------------
    public AddEveryoneRoleWhenNoIdentities()
      : this(new RolesInRolesManagerWrapper())
    {
    }

    internal AddEveryoneRoleWhenNoIdentities(IRolesInRolesManager p_RolesManager)
    {
      Precondition.NotNull(() => p_RolesManager);

      m_RolesManager = p_RolesManager;
    }

    // Methods -----------------------------------------------------------------
    public void Process(GetSearchUserIdentitiesArgs p_Args)
    {
      Precondition.NotNull(() => p_Args);

      // Any existing identity, of any type, means nothing is added, so the fallback applies only
      // to an empty list.
      if (p_Args.Identities.Any())
      {
        return;
      }

      var everyoneRole = m_RolesManager.GetEveryoneRole();

      // If the manager returns no everyone role, the list stays empty.
      if (everyoneRole != null)
      {
        p_Args.Identities.Add(new Identity
          {
            Name =  everyoneRole.Name,
            SecurityProviderName = p_Args.SitecoreSecurityProviderName,
            Type = IdentityType.Role,
          }
        );
      }
    }
  }
}
