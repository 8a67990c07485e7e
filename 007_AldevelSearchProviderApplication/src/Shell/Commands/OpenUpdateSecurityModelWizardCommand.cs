/*
 * Shell command that shows the security model update wizard control as a modal dialog, with no
 * size set.
 */
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public class OpenUpdateSecurityModelWizardCommand : OpenDialogCommand
  {
    protected override string ControlUri
    {
      get { return "control:AldevelUpdateSecurityModelWizard"; }
    }

    /// <summary>
    /// Without an explicit chain this runs the base parameterless constructor, which creates the
    /// same default wrappers.
    /// </summary>
    public OpenUpdateSecurityModelWizardCommand()
    {
    }

    public OpenUpdateSecurityModelWizardCommand(ISitecoreContext p_Context, IUiUtil p_UiUtil, ISitecoreFeaturesResolver p_FeatureResolver)
      : base(p_Context, p_UiUtil, p_FeatureResolver)
    {
    }
  }
}
