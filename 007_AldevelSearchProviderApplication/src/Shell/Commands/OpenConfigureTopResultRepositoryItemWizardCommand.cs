/*
 * Opens the top result repository item configuration wizard by giving the shared dialog command
 * its control URI; the parameterless constructor supplies default wrappers.
 */
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public class OpenConfigureTopResultRepositoryItemWizardCommand : OpenDialogCommand
  {
    protected override string ControlUri
    {
      get
      {
        return "control:AldevelConfigureTopResultRepositoryItemWizard";
      }
    }

    public OpenConfigureTopResultRepositoryItemWizardCommand() : this(new SitecoreContextWrapper(), new UiUtilWrapper(), new SitecoreFeaturesResolver()) { }

    public OpenConfigureTopResultRepositoryItemWizardCommand(ISitecoreContext p_Context, IUiUtil p_UiUtil, ISitecoreFeaturesResolver p_FeaturesResolver) : base(p_Context, p_UiUtil, p_FeaturesResolver) { }
  }
}
