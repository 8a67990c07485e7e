/*
 * Opens the top results synchronization wizard by giving the shared dialog command its control
 * URI; the parameterless constructor supplies default wrappers.
 */
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public class OpenSynchronizeTopResultsWizardCommand : OpenDialogCommand
  {
    #region Properties

    protected override string ControlUri
    {
      get
      {
        return "control:AldevelTopResultsSynchronizationWizard";
      }
    }

    #endregion

    #region Constructors

    public OpenSynchronizeTopResultsWizardCommand() : this(new SitecoreContextWrapper(), new UiUtilWrapper(), new SitecoreFeaturesResolver()) { }

    public OpenSynchronizeTopResultsWizardCommand(ISitecoreContext p_Context, IUiUtil p_UiUtil, ISitecoreFeaturesResolver p_FeatureResolver) : base(p_Context, p_UiUtil, p_FeatureResolver) { }

    #endregion
  }
}
