/*
 * Throws unless the given user belongs to the configuration admin role, so a normal return means
 * the role check passed; a null user fails the precondition first.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Security;
using Aldevel.Service.Api.Framework.Security.Exceptions;

namespace Aldevel.Service.Api.Framework.Security
{
  /// <summary>
  /// Admits members of the Aldevel Configuration Admin role only.
  /// </summary>
  public class AldevelConfigAdminPermissionsValidator : IPermissionsValidator
  {
    public void Validate(IUser p_User)
    {
      Precondition.NotNull(p_User, () => p_User);

      if (!p_User.IsInRole(SecurityConstants.ALDEVEL_CONFIG_ADMIN_ROLE_NAME))
      {
        // Both the user's name and the role name go into the message the caller receives.
        throw new InsufficientPermissionsException(string.Format("The user \"{0}\" is not a member of the role \"{1}\".", p_User.Name, SecurityConstants.ALDEVEL_CONFIG_ADMIN_ROLE_NAME));
      }
    }
  }
}
