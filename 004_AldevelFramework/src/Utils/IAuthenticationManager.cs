/*
 * Authenticates users: gets the active user, logs in, or checks credentials on their own.
 */
using Aldevel.Framework.Security;

namespace Aldevel.Framework.Utils
{
  public interface IAuthenticationManager
  {
    IUser GetActiveUser();

    bool Login(string p_Username, string p_Password);

    bool ValidateCredentials(string p_Username, string p_Password);
  }
}
