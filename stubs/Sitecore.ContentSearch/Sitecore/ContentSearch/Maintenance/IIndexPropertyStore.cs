// Stand-in for the host's Sitecore.ContentSearch.Maintenance.IIndexPropertyStore: an index's stored properties (key is the index's store key).
namespace Sitecore.ContentSearch.Maintenance
{
    public interface IIndexPropertyStore
    {
        string Key { get; }

        string Get(string propertyName);

        void Set(string propertyName, string propertyValue);
    }
}
