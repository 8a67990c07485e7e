// Stand-in for the host's Sitecore.ContentSearch.IIndexableId: the id of an indexable.
namespace Sitecore.ContentSearch
{
    public interface IIndexableId
    {
        object Value { get; }
    }
}
