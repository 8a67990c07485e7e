/*
 * Opens the Aldevel actions dialog by giving the shared dialog command its control URI; the
 * parameterless constructor supplies default context, UI utility and feature resolver wrappers.
 */
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public class OpenActionsDialogCommand : OpenDialogCommand
  {
    #region OpenDialogCommand overrides

    protected override string ControlUri
    {
      get
      {
        // Identifies the UI control that the base command opens.
        return "control:AldevelActionsDialog";
      }
    }

    #endregion

    #region Constructors

    public OpenActionsDialogCommand() : this(new SitecoreContextWrapper(), new UiUtilWrapper(), new SitecoreFeaturesResolver()) { }

    public OpenActionsDialogCommand(ISitecoreContext p_Context, IUiUtil p_UiUtil, ISitecoreFeaturesResolver p_FeatureResolver) : base(p_Context, p_UiUtil, p_FeatureResolver) { }

    #endregion
  }
}
