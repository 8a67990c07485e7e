/*
 * Cleanup wizard that relabels the Next button as "Clean up" while the page with id
 * CleanUpUnusedResourcesPage is active.
 */
using Aldevel.Framework.Utils;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class CleanUpUnusedResourcesWizard : AldevelWizardForm
  {
    private const string CLEANUP_UNUSED_RESOURCES_PAGE_ID = "CleanUpUnusedResourcesPage";

    public CleanUpUnusedResourcesWizard()
      : this(new SitecoreContextWrapper())
    {

    }

    public CleanUpUnusedResourcesWizard(ISitecoreContext p_Context)
      : base(p_Context)
    {
    }

    protected override void ActivePageChanged(string p_CurrentPageId, string p_PreviousPageId)
    {
      // The base call must come first because it resets the Next caption to the saved original.
      // Renaming after it keeps "Clean up" on screen.
      base.ActivePageChanged(p_CurrentPageId, p_PreviousPageId);
      if (p_CurrentPageId.EqualsIgnoreCase(CLEANUP_UNUSED_RESOURCES_PAGE_ID))
      {
        NextButton.Header = "Clean up";
      }
    }
  }
}
