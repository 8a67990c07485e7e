// Stand-in for the host's Sitecore.ContentSearch.SearchTypes.UISearchResult: a result as the host's own search screens show it.
namespace Sitecore.ContentSearch.SearchTypes
{
    public class UISearchResult : SearchResultItem
    {
        [IndexField("_content")]
        public string Content { get; set; }
    }
}
