// Stand-in for the host's synchronous index update strategy: updates the index as soon as an item of its database is saved, and deletes it from the index when the item is deleted.
using Sitecore.Data.Items;
using Sitecore.Events;

namespace Sitecore.ContentSearch.Maintenance.Strategies
{
    public class SynchronousStrategy : IIndexUpdateStrategy
    {
        public SynchronousStrategy(string database)
        {
            Database = database;
        }

        public string Database { get; }

        public void Initialize(ISearchIndex index)
        {
            Event.Subscribe("item:saved", (sender, args) =>
            {
                var item = Event.ExtractParameter<Item>(args, 0);
                if (item != null && item.Database?.Name == Database && ContentSearchManager.IsCurrent(index))
                {
                    index.Update(new SitecoreItemUniqueId(item.Uri));
                }
            });
            Event.Subscribe("item:deleted", (sender, args) =>
            {
                var item = Event.ExtractParameter<Item>(args, 0);
                if (item != null && item.Database?.Name == Database && ContentSearchManager.IsCurrent(index))
                {
                    index.Delete(new SitecoreItemId(item.ID));
                }
            });
        }
    }
}
