// Stand-in for the host's Sitecore.ContentSearch.Linq.Methods.GetFacetsMethod: the facets of the query.
namespace Sitecore.ContentSearch.Linq.Methods
{
  public class GetFacetsMethod : QueryMethod
  {
    public override QueryMethodType MethodType => QueryMethodType.GetFacets;
  }
}
