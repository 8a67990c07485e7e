// Stand-in for the host's Sitecore.ContentSearch.Linq.Methods.QueryMethod: the scalar operation a mapped query ends with.
namespace Sitecore.ContentSearch.Linq.Methods
{
  public abstract class QueryMethod
  {
    public abstract QueryMethodType MethodType { get; }

    public override string ToString()
    {
      return MethodType.ToString();
    }
  }
}
