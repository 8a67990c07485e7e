/*
 * Step in the user-mappings pipeline that loads the named user through the user factory. When that
 * user has a profile with a non-empty email, it adds a mapping from that email address to an email
 * security provider. The provider name is EmailSecurityProviderName when that holds non-whitespace
 * text, otherwise the fixed default shown below.
 */
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Security;
using Aldevel.SearchProvider.Rest.Pipelines;

namespace Aldevel.SearchProvider.Rest.Processors.GetUserMappings
{
  public class AddSitecoreUserEmailIdentity : IProcessor<GetUserMappingsArgs>
  {
    // Constants ---------------------------------------------------------------
    private readonly IUserFactory m_UserFactory;

    // Configurable properties -------------------------------------------------
    public string EmailSecurityProviderName { get; set; }

    // Constructors ------------------------------------------------------------
    public AddSitecoreUserEmailIdentity()
      : this(new UserFactory())
    {
    }

    public AddSitecoreUserEmailIdentity(IUserFactory p_UserFactory)
    {
      Precondition.NotNull(() => p_UserFactory);

      m_UserFactory = p_UserFactory;
    }

    // IProcessor<GetUserMappingsArgs> implementation --------------------------
    public void Process(GetUserMappingsArgs p_Args)
    {
      Precondition.NotNull(() => p_Args);

      // A null, empty or whitespace-only setting, for example "  ", falls back to the default. A
      // set value is used as is, without trimming.
      string securityProviderName = !string.IsNullOrWhiteSpace(EmailSecurityProviderName) ? EmailSecurityProviderName : @"Email Security Provider";
      IUser userProfile = m_UserFactory.FromName(p_Args.UserName, false);
      // A missing user, a missing profile or an empty email adds nothing, so Mappings may stay
      // unchanged.
      if (userProfile != null && userProfile.Profile != null && !string.IsNullOrEmpty(userProfile.Profile.Email))
      {
        p_Args.Mappings.Add(new UserIdentity
        {
          Name = userProfile.Profile.Email,
          SecurityProviderName = securityProviderName
        });
      }
    }
  }
}
