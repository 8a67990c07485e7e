// Stand-in for the host's Sitecore.ContentSearch.SearchTypes.SitecoreUISearchResultItem: the item-backed result of the host's search screens.
namespace Sitecore.ContentSearch.SearchTypes
{
    public class SitecoreUISearchResultItem : UISearchResult
    {
    }
}
