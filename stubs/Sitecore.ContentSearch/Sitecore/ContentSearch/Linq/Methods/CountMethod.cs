// Stand-in for the host's Sitecore.ContentSearch.Linq.Methods.CountMethod: the number of matches.
namespace Sitecore.ContentSearch.Linq.Methods
{
  public class CountMethod : QueryMethod
  {
    public CountMethod(bool isLongCount)
    {
      IsLongCount = isLongCount;
    }

    public bool IsLongCount { get; private set; }

    public override QueryMethodType MethodType => QueryMethodType.Count;
  }
}
