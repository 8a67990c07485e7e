// Stand-in for the host's Sitecore.ContentSearch.IIndexable: something an index crawls into a document.
namespace Sitecore.ContentSearch
{
    public interface IIndexable
    {
        string AbsolutePath { get; }
    }
}
