// Stand-in for the host's Sitecore.ContentSearch.Linq.Methods.AllMethod: whether all matches meet the query.
namespace Sitecore.ContentSearch.Linq.Methods
{
  public class AllMethod : QueryMethod
  {
    public override QueryMethodType MethodType => QueryMethodType.All;
  }
}
