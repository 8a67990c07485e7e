/*
 * Wizard that relabels Next as "Synchronize" while the page with id
 * SynchronizeCesConfigurationPage is active.
 */
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class SynchronizeCesConfigurationWizard : AldevelWizardForm
  {
    private const string SYNCHRONIZE_CES_CONFIGURATION_PAGE_ID = "SynchronizeCesConfigurationPage";

    public SynchronizeCesConfigurationWizard()
      : this(new SitecoreContextWrapper())
    {
    }

    public SynchronizeCesConfigurationWizard(ISitecoreContext p_Context)
      : base(p_Context)
    {
    }

    protected override void ActivePageChanged(string p_CurrentPageId, string p_PreviousPageId)
    {
      base.ActivePageChanged(p_CurrentPageId, p_PreviousPageId);

      // The page id is compared ignoring case, and the rename happens after the base call has
      // restored the original caption.
      if (p_CurrentPageId.EqualsIgnoreCase(SYNCHRONIZE_CES_CONFIGURATION_PAGE_ID))
      {
        NextButton.Header = "Synchronize";
      }
    }
  }
}
