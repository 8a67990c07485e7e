/*
 * Has two entry points, ValidateCredentials and ValidateLoggedUser, and each first establishes who
 * the user is and then passes that user to the permissions validator given at construction. An
 * identity failure surfaces as InvalidCredentialsException, and a permission failure surfaces as
 * whatever the permissions validator throws. Returning normally means both stages passed. The
 * public constructor builds the credentials checker, authentication wrapper and user factory
 * itself, so only the permissions rule is chosen by the caller.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Security;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Security.Exceptions;
using Aldevel.Service.Api.Framework.Security.Models;

namespace Aldevel.Service.Api.Framework.Security
{
  /// <summary>
  /// Identifies the user, from the credentials or as the logged-in one, then checks the user's permissions.
  /// </summary>
  public class SecurityValidator : ISecurityValidator
  {
    private readonly ICredentialsValidator m_CredentialsValidator;
    private readonly IPermissionsValidator m_PermissionsValidator;
    private readonly IAuthenticationManager m_AuthenticationManager;
    private readonly IUserFactory m_UserFactory;

    public SecurityValidator(IPermissionsValidator p_PermissionsValidator)
      : this(new CredentialsValidator(), p_PermissionsValidator, new AuthenticationManagerWrapper(), new UserFactory())
    {
    }

    internal SecurityValidator(ICredentialsValidator p_CredentialsValidator, IPermissionsValidator p_PermissionsValidator,
      IAuthenticationManager p_AuthenticationManager, IUserFactory p_UserFactory)
    {
      Precondition.NotNull(p_CredentialsValidator, () => p_CredentialsValidator);
      Precondition.NotNull(p_PermissionsValidator, () => p_PermissionsValidator);
      Precondition.NotNull(p_AuthenticationManager, () => p_AuthenticationManager);
      Precondition.NotNull(p_UserFactory, () => p_UserFactory);

      m_CredentialsValidator = p_CredentialsValidator;
      m_PermissionsValidator = p_PermissionsValidator;
      m_AuthenticationManager = p_AuthenticationManager;
      m_UserFactory = p_UserFactory;
    }

    public void ValidateCredentials(Credentials p_Credentials)
    {
      m_CredentialsValidator.Validate(p_Credentials);
      // This runs only after the credentials pass, and the user whose permissions are checked is
      // built from the submitted name rather than taken from the session.
      m_PermissionsValidator.Validate(m_UserFactory.FromName(p_Credentials.Username, true));
    }

    public void ValidateLoggedUser()
    {
      IUser user = m_AuthenticationManager.GetActiveUser();
      // A user object alone is not enough; it must wrap a host user that reports itself
      // authenticated, so an anonymous session fails here.
      if (user == null || user.SitecoreUser == null || !user.SitecoreUser.IsAuthenticated)
      {
        throw new InvalidCredentialsException("No credentials were given and no user is logged in.");
      }
      m_PermissionsValidator.Validate(user);
    }
  }
}
