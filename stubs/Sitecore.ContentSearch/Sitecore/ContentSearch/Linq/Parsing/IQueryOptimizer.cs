// Stand-in for the host's Sitecore.ContentSearch.Linq.Parsing.IQueryOptimizer: simplifies a parsed query before it is mapped.
namespace Sitecore.ContentSearch.Linq.Parsing
{
  public interface IQueryOptimizer
  {
    IndexQuery Optimize(IndexQuery query);
  }
}
