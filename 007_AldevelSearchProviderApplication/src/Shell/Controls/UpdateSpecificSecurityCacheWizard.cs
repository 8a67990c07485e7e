/*
 * A stateful wizard for updating the security cache of one entity. It relabels its buttons on the
 * entry page and on the confirmation page, which share an AldevelSecurityCacheState.
 */
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.States;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class UpdateSpecificSecurityCacheWizard : AbstractAldevelStatefulWizardForm<AldevelSecurityCacheState>
  {
    private const string UPDATE_SECURITY_CACHE_PAGE_ID = "UpdateSpecificSecurityCachePage";
    private const string UPDATE_SECURITY_CACHE_CONFIRMATION_PAGE_ID = "UpdateSpecificSecurityCacheConfirmationPage";

    public UpdateSpecificSecurityCacheWizard()
      : this(new SitecoreContextWrapper(), new AldevelSecurityCacheState())
    {
    }

    public UpdateSpecificSecurityCacheWizard(ISitecoreContext p_Context, AldevelSecurityCacheState p_CurrentState)
      : base(p_Context, p_CurrentState)
    {
    }

    /// <summary>
    /// Cancel is made visible before the base handler and the page checks run, so leaving the
    /// confirmation page brings it back. On the confirmation page Next reads "Yes", Back reads "No"
    /// and Cancel is hidden. Page IDs are compared ignoring case.
    /// </summary>
    protected override void ActivePageChanged(string p_CurrentPageId, string p_PreviousPageId)
    {
      CancelButton.Visible = true;

      base.ActivePageChanged(p_CurrentPageId, p_PreviousPageId);

      if (StringUtilities.EqualsIgnoreCase(p_CurrentPageId, UPDATE_SECURITY_CACHE_PAGE_ID))
      {
        NextButton.Header = "Update";
      }
      else if (StringUtilities.EqualsIgnoreCase(p_CurrentPageId, UPDATE_SECURITY_CACHE_CONFIRMATION_PAGE_ID))
      {
        NextButton.Header = "Yes";
        BackButton.Header = "No";
        CancelButton.Visible = false;
      }
    }
  }
}
