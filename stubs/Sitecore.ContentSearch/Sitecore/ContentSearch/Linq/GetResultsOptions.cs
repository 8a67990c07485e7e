// Stand-in for the host's Sitecore.ContentSearch.Linq.GetResultsOptions: options of GetResults.
namespace Sitecore.ContentSearch.Linq
{
  public enum GetResultsOptions
  {
    Default
  }
}
