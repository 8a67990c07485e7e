/*
 * Contract for validating given credentials and, separately, the currently logged user.
 */
using Aldevel.Service.Api.Framework.Security.Models;

namespace Aldevel.Service.Api.Framework.Security
{
  public interface ISecurityValidator
  {
    void ValidateCredentials(Credentials p_Credentials);

    void ValidateLoggedUser();
  }
}
