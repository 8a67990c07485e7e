// Stand-in for the host's Sitecore.Mvc.Helpers.SitecoreHelper: the view helper of the host; a placeholder renders nothing here, as the stand-in has no page layout.
using System.Web;
using System.Web.Mvc;

namespace Sitecore.Mvc.Helpers
{
    public class SitecoreHelper
    {
        public SitecoreHelper(HtmlHelper htmlHelper)
        {
            HtmlHelper = htmlHelper;
        }

        public HtmlHelper HtmlHelper { get; }

        public virtual HtmlString Placeholder(string placeholderName)
        {
            return new HtmlString("");
        }
    }
}
