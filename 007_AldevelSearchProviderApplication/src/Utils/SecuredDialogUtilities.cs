using Aldevel.AbstractLayer.Security;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Sitecore.Diagnostics;

namespace Aldevel.SearchProvider.Applications.Utils
{
  public static class SecuredDialogUtilities
  {
    #region Methods

    /// <summary>
    /// Allows Sitecore administrators or members of the Aldevel admin role. Anyone else gets an
    /// access-denied failure from Assert.HasAccess.
    /// </summary>
    public static void ValidateUserAccess(ISitecoreContext p_Context)
    {
      Precondition.NotNull(p_Context, () => p_Context);

      Assert.HasAccess(p_Context.IsCurrentUserAdministrator() || SecurityUtilities.IsUserInAldevelAdminRole(p_Context.GetCurrentUser()), "Application access denied.");
    }

    #endregion
  }
}
