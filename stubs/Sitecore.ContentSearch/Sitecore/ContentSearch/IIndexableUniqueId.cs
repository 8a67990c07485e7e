// Stand-in for the host's Sitecore.ContentSearch.IIndexableUniqueId: the unique id (item, language, version) of an indexable.
namespace Sitecore.ContentSearch
{
    public interface IIndexableUniqueId
    {
        object Value { get; }

        IIndexableId GroupId { get; }
    }
}
