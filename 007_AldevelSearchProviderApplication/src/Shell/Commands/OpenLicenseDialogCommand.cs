/*
 * Opens the Aldevel license dialog by giving the shared dialog command its control URI, and sets a
 * fixed dialog height in the constructor.
 */
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public class OpenLicenseDialogCommand : OpenDialogCommand
  {
    #region OpenDialogCommand overrides

    protected override string ControlUri {
      get {
        return "control:AldevelLicenseDialog";
      }
    }

    #endregion

    #region Constructors

    public OpenLicenseDialogCommand() : this(new SitecoreContextWrapper(), new UiUtilWrapper(), new SitecoreFeaturesResolver()) {}

    public OpenLicenseDialogCommand(ISitecoreContext p_Context, IUiUtil p_UiUtil, ISitecoreFeaturesResolver p_FeatureResolver) : base(p_Context, p_UiUtil, p_FeatureResolver)
    {
      // Same fixed height as the configuration dialog.
      Height = "624px";
    }

    #endregion
  }
}
