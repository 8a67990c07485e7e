// Stand-in for the host's Sitecore.Web.HtmlUtil: renders a control to its HTML.
using System.IO;
using System.Web.UI;

namespace Sitecore.Web
{
    public static class HtmlUtil
    {
        public static string RenderControl(Control control)
        {
            if (control == null) return "";
            using (var writer = new StringWriter())
            {
                control.RenderControl(new HtmlTextWriter(writer));
                return writer.ToString();
            }
        }
    }
}
