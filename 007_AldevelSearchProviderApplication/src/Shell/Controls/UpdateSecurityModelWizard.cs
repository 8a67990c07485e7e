/*
 * A wizard form that renames the Next button to "Update" while the security model page is active.
 */
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.States;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class UpdateSecurityModelWizard : AldevelWizardForm
  {
    private const string UPDATE_SECURITY_MODEL_PAGE_ID = "UpdateSecurityModelPage";

    /// <summary>
    /// Runs the base handler first, then overrides the label when the page ID matches, ignoring
    /// case.
    /// </summary>
    protected override void ActivePageChanged(string p_CurrentPageId, string p_PreviousPageId)
    {
      base.ActivePageChanged(p_CurrentPageId, p_PreviousPageId);

      if (StringUtilities.EqualsIgnoreCase(p_CurrentPageId, UPDATE_SECURITY_MODEL_PAGE_ID))
      {
        NextButton.Header = "Update";
      }
    }
  }
}
