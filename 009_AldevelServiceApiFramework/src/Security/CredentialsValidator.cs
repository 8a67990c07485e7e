/*
 * Checks a name and password pair against the authentication manager and throws on any failure;
 * returning normally means the pair was accepted.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Security.Exceptions;
using Aldevel.Service.Api.Framework.Security.Models;

namespace Aldevel.Service.Api.Framework.Security
{
  /// <summary>
  /// Checks a user name and password with the host's membership, without signing anyone in.
  /// </summary>
  public class CredentialsValidator : ICredentialsValidator
  {
    private readonly IAuthenticationManager m_AuthenticationManager;

    /// <summary>
    /// The public constructor uses the host authentication wrapper, while the internal one lets a
    /// test supply its own manager.
    /// </summary>
    public CredentialsValidator() : this(new AuthenticationManagerWrapper())
    {
    }

    internal CredentialsValidator(IAuthenticationManager p_AuthenticationManager)
    {
      Precondition.NotNull(p_AuthenticationManager, () => p_AuthenticationManager);

      m_AuthenticationManager = p_AuthenticationManager;
    }

    public void Validate(Credentials p_Credentials)
    {
      Precondition.NotNull(p_Credentials, () => p_Credentials);

      // A null or empty name or password fails before the manager is consulted, because the ||
      // operator short-circuits; all three failures throw the same message.
      if (string.IsNullOrEmpty(p_Credentials.Username) || string.IsNullOrEmpty(p_Credentials.Password) ||
          !m_AuthenticationManager.ValidateCredentials(p_Credentials.Username, p_Credentials.Password))
      {
        throw new InvalidCredentialsException("The username or password is invalid.");
      }
    }
  }
}
