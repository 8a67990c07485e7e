/*
 * Opens the Aldevel configuration dialog by giving the shared dialog command its control URI, and
 * sets a fixed dialog height in the constructor.
 */
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public class OpenConfigurationDialogCommand : OpenDialogCommand
  {
    #region OpenDialogCommand overrides

    protected override string ControlUri
    {
      get
      {
        return "control:AldevelConfigurationDialog";
      }
    }

    #endregion

    #region Constructors

    public OpenConfigurationDialogCommand() : this(new SitecoreContextWrapper(), new UiUtilWrapper(), new SitecoreFeaturesResolver()) { }

    public OpenConfigurationDialogCommand(ISitecoreContext p_Context, IUiUtil p_UiUtil, ISitecoreFeaturesResolver p_FeatureResolver) : base(p_Context, p_UiUtil, p_FeatureResolver)
    {
      // Fixed height for this dialog, set after the base constructor has run.
      Height = "624px";
    }

    #endregion
  }
}
