// Stand-in for the host's Sitecore.ContentSearch.Linq.SortDirection: direction of an OrderBy.
namespace Sitecore.ContentSearch.Linq
{
  public enum SortDirection
  {
    Ascending,
    Descending
  }
}
