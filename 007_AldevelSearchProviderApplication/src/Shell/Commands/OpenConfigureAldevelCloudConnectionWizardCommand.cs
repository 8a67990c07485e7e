/*
 * Shell command that shows the cloud connection configuration wizard control as a modal dialog.
 * The parameterless constructor supplies the default context, UI utility and feature resolver
 * wrappers. No size is set, so both dimensions go out empty.
 */
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public class OpenConfigureAldevelCloudConnectionWizardCommand : OpenDialogCommand
  {
    protected override string ControlUri
    {
      get { return "control:AldevelConfigureAldevelCloudConnectionWizard"; }
    }

    public OpenConfigureAldevelCloudConnectionWizardCommand() : this(new SitecoreContextWrapper(), new UiUtilWrapper(), new SitecoreFeaturesResolver())
    {
    }

    public OpenConfigureAldevelCloudConnectionWizardCommand(ISitecoreContext p_Context, IUiUtil p_UiUtil, ISitecoreFeaturesResolver p_FeaturesResolver)
      : base(p_Context, p_UiUtil, p_FeaturesResolver)
    {
    }
  }
}
