// Stand-in for the host's Sitecore.ContentSearch.IndexingOptions: how an index operation runs.
namespace Sitecore.ContentSearch
{
    public enum IndexingOptions
    {
        Default
    }
}
