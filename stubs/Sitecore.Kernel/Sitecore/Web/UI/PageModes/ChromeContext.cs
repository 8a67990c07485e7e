// Stand-in for the host's Sitecore.Web.UI.PageModes.ChromeContext: the layout definition (layout field) of the item the editor renders.
using Sitecore.Data.Items;

namespace Sitecore.Web.UI.PageModes
{
    public static class ChromeContext
    {
        public static string GetLayout(Item item)
        {
            return item[FieldIDs.LayoutField];
        }
    }
}
