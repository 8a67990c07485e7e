// Stand-in for the host's Sitecore.Web.UI.HtmlControls.ListItem: one entry of a Combobox, a plain shell control here.
namespace Sitecore.Web.UI.HtmlControls
{
    public class ListItem : Control
    {
        public string Name { get; set; }
    }
}
