// Stand-in for the host's Sitecore.ContentSearch.Security.SearchSecurityOptions: whether search results are checked against the user's rights.
namespace Sitecore.ContentSearch.Security
{
    public enum SearchSecurityOptions
    {
        EnableSecurityCheck = 0,
        DisableSecurityCheck = 1
    }
}
