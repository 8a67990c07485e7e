/*
 * Wizard over AldevelSecurityCacheState that keeps Cancel visible and relabels Next as
 * "Reactivate" on the page with id ReactivateDisabledSecurityEntitiesPage.
 */
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.States;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class ReactivateDisabledSecurityEntitiesWizard : AbstractAldevelStatefulWizardForm<AldevelSecurityCacheState>
  {
    private const string REACTIVATE_DISABLED_SECURITY_ENTITIES_PAGE_ID = "ReactivateDisabledSecurityEntitiesPage";

    public ReactivateDisabledSecurityEntitiesWizard()
      : this(new SitecoreContextWrapper(), new AldevelSecurityCacheState())
    {

    }

    public ReactivateDisabledSecurityEntitiesWizard(ISitecoreContext p_Context, AldevelSecurityCacheState p_CurrentState)
      : base(p_Context, p_CurrentState)
    {
    }

    protected override void ActivePageChanged(string p_CurrentPageId, string p_PreviousPageId)
    {
      // Cancel is made visible before the base handling, which can still disable it on a
      // penultimate review page.
      CancelButton.Visible = true;
      base.ActivePageChanged(p_CurrentPageId, p_PreviousPageId);

      // Renamed after the base call, since that call resets the caption to the saved original.
      if (p_CurrentPageId.EqualsIgnoreCase(REACTIVATE_DISABLED_SECURITY_ENTITIES_PAGE_ID))
      {
        NextButton.Header = "Reactivate";
      }
    }
  }
}
