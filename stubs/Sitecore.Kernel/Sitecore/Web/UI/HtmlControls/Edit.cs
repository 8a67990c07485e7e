// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Edit: a text input, a plain shell control here.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Edit : Control
    {
    }
}
