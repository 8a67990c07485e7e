/*
 * Hands the wrapped item's underlying Sitecore item to ChromeContext.GetLayout and returns the
 * layout string, after a null check.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore.Web.UI.PageModes;

namespace Aldevel.Framework.Utils
{
    public class ChromeContextWrapper : IChromeContext
    {
        public string GetLayout(IItem p_Item)
        {
            Precondition.NotNull(p_Item, () => () => p_Item);
            return ChromeContext.GetLayout(p_Item.SitecoreItem);
        }
    }
}
