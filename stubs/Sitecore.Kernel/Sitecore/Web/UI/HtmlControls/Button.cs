// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Button: a shell button with a caption and the message it sends.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Button : Control
    {
        public string Click { get; set; }
    }
}
