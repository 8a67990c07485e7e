using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Utils;
using Sitecore.Diagnostics;
using Sitecore.Web;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  /// <summary>
  /// The top results synchronization wizard.
  /// </summary>
  public class TopResultsSynchronizationWizard : AldevelWizardForm
  {
    /// <summary>
    /// The synchronize top results page id.
    /// </summary>
    private const string SYNCHRONIZE_TOP_RESULTS_PAGE_ID = "SynchronizeTopResultsPage";

    /// <summary>
    /// Initializes a new instance of the <see cref="TopResultsSynchronizationWizard" /> class.
    /// </summary>
    public TopResultsSynchronizationWizard()
      : this(new SitecoreContextWrapper())
    {}

    /// <summary>
    /// Initializes a new instance of the <see cref="TopResultsSynchronizationWizard"/> class.
    /// </summary>
    /// <param name="p_Context">
    /// The context.
    /// </param>
    public TopResultsSynchronizationWizard(ISitecoreContext p_Context)
      : base(p_Context)
    {}

    /// <inheritdoc/>
    protected override void ActivePageChanged(string p_CurrentPageId, string p_PreviousPageId)
    {
      // The base handling runs first, so this header change is applied after whatever the base
      // does on a page change.
      base.ActivePageChanged(p_CurrentPageId, p_PreviousPageId);

      // The page ID check ignores case, so it still matches if the ID's casing differs.
      if(p_CurrentPageId.EqualsIgnoreCase(SYNCHRONIZE_TOP_RESULTS_PAGE_ID))
      {
        // The Next button is relabelled only on the synchronize page; any reset on other pages is
        // left to the base class.
        NextButton.Header = "Synchronize";
      }
    }
  }
}
