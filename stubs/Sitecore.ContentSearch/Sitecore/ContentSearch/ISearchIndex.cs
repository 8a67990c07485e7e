// Stand-in for the host's Sitecore.ContentSearch.ISearchIndex: a search index the host knows by name.
namespace Sitecore.ContentSearch
{
    public interface ISearchIndex
    {
        string Name { get; }

        void Initialize();

        void Rebuild();

        void Refresh(IIndexable indexableStartingPoint);

        void Update(IIndexableUniqueId indexableUniqueId);

        void Delete(IIndexableId indexableId);
    }
}
