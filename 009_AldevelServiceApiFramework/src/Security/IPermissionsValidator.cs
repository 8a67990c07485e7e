/*
 * Contract for validating a user's permissions; the method returns no result.
 */
using Aldevel.Framework.Security;

namespace Aldevel.Service.Api.Framework.Security
{
  public interface IPermissionsValidator
  {
    void Validate(IUser p_User);
  }
}
