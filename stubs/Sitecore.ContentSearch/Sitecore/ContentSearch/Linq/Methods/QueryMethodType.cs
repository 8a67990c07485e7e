// Stand-in for the host's Sitecore.ContentSearch.Linq.Methods.QueryMethodType: the scalar operation a query ends with.
namespace Sitecore.ContentSearch.Linq.Methods
{
  public enum QueryMethodType
  {
    All, Any, Count, ElementAt, First, Last, Single, Max, Min, GetResults, GetFacets, GetEnumerator, Select, Join, GroupJoin
  }
}
