// Stand-in for the host's wizard page control: one page of a shell wizard; its ID is the page id the wizard moves between.
namespace Sitecore.Web.UI.HtmlControls
{
    public class WizardFormPage : Border
    {
    }
}
