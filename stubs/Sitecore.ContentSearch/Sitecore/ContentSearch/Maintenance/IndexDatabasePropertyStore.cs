// Stand-in for the host's Sitecore.ContentSearch.Maintenance.IndexDatabasePropertyStore: an index's properties, kept in a stand-in database's properties under the index's key.
using Sitecore.Data;

namespace Sitecore.ContentSearch.Maintenance
{
    public class IndexDatabasePropertyStore : IIndexPropertyStore
    {
        public IndexDatabasePropertyStore(string key, string database)
        {
            Key = key;
            Database = database;
        }

        public string Key { get; }

        public string Database { get; }

        public string Get(string propertyName) => Data.Database.GetDatabase(Database).Properties.GetStringValue(Key + "_" + propertyName);

        public void Set(string propertyName, string propertyValue) => Data.Database.GetDatabase(Database).Properties.SetStringValue(Key + "_" + propertyName, propertyValue);
    }
}
