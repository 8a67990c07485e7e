// Stand-in for the host's Sitecore.Mvc.Data.ItemLocator: finds an item by path or id in the context database.
using Sitecore.Data.Items;

namespace Sitecore.Mvc.Data
{
    public class ItemLocator
    {
        public virtual Item GetItem(string pathOrId)
        {
            return string.IsNullOrEmpty(pathOrId) || Context.Database == null ? null : Context.Database.GetItem(pathOrId);
        }
    }
}
