// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Radiobutton: a radio button, a plain shell control here.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Radiobutton : Control
    {
        public string Name { get; set; }

        public bool Checked { get { return GetViewStateBool("Checked"); } set { SetViewStateBool("Checked", value); } }

        public event System.EventHandler OnClick;

        /// <summary>Raised when the shell's browser page reports a click on the button.</summary>
        public void RaiseClick()
        {
            OnClick?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
