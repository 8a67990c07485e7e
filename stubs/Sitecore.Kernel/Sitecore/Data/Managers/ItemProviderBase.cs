// Stand-in for the host's Sitecore.Data.Managers.ItemProviderBase: creates items in the stand-in's databases.
using Sitecore.Data.Items;

namespace Sitecore.Data.Managers
{
    public class ItemProviderBase
    {
        public virtual Item AddFromTemplate(string itemName, ID templateId, Item destination, ID newId)
        {
            var item = new Item(ID.IsNullOrEmpty(newId) ? ID.NewID : newId, itemName, templateId, destination.ID, destination.Database);
            return destination.Database.AddItem(item);
        }
    }
}
