/*
 * A wizard form that renames the Next button to "Update" while the security cache page is active.
 */
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class UpdateSecurityCacheWizard : AldevelWizardForm
  {
    private const string UPDATE_SECURITY_CACHE_PAGE_ID = "UpdateSecurityCachePage";

    public UpdateSecurityCacheWizard()
      : this(new SitecoreContextWrapper())
    {
    }

    public UpdateSecurityCacheWizard(ISitecoreContext p_Context)
      : base(p_Context)
    {
    }

    /// <summary>
    /// The base handler runs first so that this label replaces whatever it set. The page ID is
    /// compared ignoring case.
    /// </summary>
    protected override void ActivePageChanged(string p_CurrentPageId, string p_PreviousPageId)
    {
      base.ActivePageChanged(p_CurrentPageId, p_PreviousPageId);

      if (StringUtilities.EqualsIgnoreCase(p_CurrentPageId, UPDATE_SECURITY_CACHE_PAGE_ID))
      {
        NextButton.Header = "Update";
      }
    }
  }
}
