/*
 * Shell command that opens the about dialog control as a modal dialog through OpenDialogCommand,
 * using the default wrappers unless dependencies are injected.
 */
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public class OpenAboutDialogCommand : OpenDialogCommand
  {
    protected override string ControlUri
    {
      get { return "control:AldevelAboutDialog"; }
    }

    public OpenAboutDialogCommand() : this(new SitecoreContextWrapper(), new UiUtilWrapper(), new SitecoreFeaturesResolver())
    {
    }

    public OpenAboutDialogCommand(ISitecoreContext p_Context, IUiUtil p_UiUtil, ISitecoreFeaturesResolver p_FeatureResolver)
      : base(p_Context, p_UiUtil, p_FeatureResolver)
    {
      // Only the height is fixed; Width stays null and reaches the dialog as an empty string.
      Height = "624px";
    }
  }
}
