// Stand-in for the host's Sitecore.ContentSearch.IIndexableBuiltinFields: the host's own fields of an indexable.
namespace Sitecore.ContentSearch
{
    public interface IIndexableBuiltinFields
    {
        string FullPath { get; }
    }
}
