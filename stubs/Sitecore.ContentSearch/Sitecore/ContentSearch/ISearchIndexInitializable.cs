// Stand-in for the host's Sitecore.ContentSearch.ISearchIndexInitializable: a part of an index's configuration told which index it serves.
namespace Sitecore.ContentSearch
{
    public interface ISearchIndexInitializable
    {
        void Initialize(ISearchIndex searchIndex);
    }
}
