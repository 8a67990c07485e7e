// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Checkbox: a check box, a plain shell control here.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Checkbox : Control
    {
        public bool Checked { get { return GetViewStateBool("Checked"); } set { SetViewStateBool("Checked", value); } }
    }
}
