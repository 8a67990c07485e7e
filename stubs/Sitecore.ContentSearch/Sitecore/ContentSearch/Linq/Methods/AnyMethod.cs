// Stand-in for the host's Sitecore.ContentSearch.Linq.Methods.AnyMethod: whether the query has any match.
namespace Sitecore.ContentSearch.Linq.Methods
{
  public class AnyMethod : QueryMethod
  {
    public override QueryMethodType MethodType => QueryMethodType.Any;
  }
}
