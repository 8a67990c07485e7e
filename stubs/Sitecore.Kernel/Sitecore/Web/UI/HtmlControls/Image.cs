// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Image: an image, a plain shell control here.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Image : Control
    {
        public Image()
        {
        }

        public Image(string src)
        {
            Src = src;
        }

        public string Src { get; set; }
    }
}
