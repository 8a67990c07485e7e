// Stand-in for the host's Sitecore.ContentSearch.IndexOperation: the kind of change made to an index.
namespace Sitecore.ContentSearch
{
    public enum IndexOperation
    {
        Add,
        Update,
        Delete
    }
}
