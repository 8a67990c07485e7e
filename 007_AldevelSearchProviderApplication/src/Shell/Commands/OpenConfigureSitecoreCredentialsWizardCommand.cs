/*
 * Shell command that shows the Sitecore credentials configuration wizard control as a modal
 * dialog. The parameterless constructor supplies the default context, UI utility and feature
 * resolver wrappers. No size is set, so both dimensions go out empty.
 */
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public class OpenConfigureSitecoreCredentialsWizardCommand : OpenDialogCommand
  {
    protected override string ControlUri
    {
      get { return "control:AldevelConfigureSitecoreCredentialsWizard"; }
    }

    public OpenConfigureSitecoreCredentialsWizardCommand() : this(new SitecoreContextWrapper(), new UiUtilWrapper(), new SitecoreFeaturesResolver())
    {
    }

    public OpenConfigureSitecoreCredentialsWizardCommand(ISitecoreContext p_Context, IUiUtil p_UiUtil, ISitecoreFeaturesResolver p_FeatureResolver)
      : base(p_Context, p_UiUtil, p_FeatureResolver)
    {
    }
  }
}
