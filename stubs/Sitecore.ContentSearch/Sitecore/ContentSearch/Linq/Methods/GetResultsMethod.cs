// Stand-in for the host's Sitecore.ContentSearch.Linq.Methods.GetResultsMethod: the matches with score, total and facets.
namespace Sitecore.ContentSearch.Linq.Methods
{
  public class GetResultsMethod : QueryMethod
  {
    public GetResultsMethod(GetResultsOptions options)
    {
      Options = options;
    }

    public GetResultsOptions Options { get; private set; }

    public override QueryMethodType MethodType => QueryMethodType.GetResults;
  }
}
