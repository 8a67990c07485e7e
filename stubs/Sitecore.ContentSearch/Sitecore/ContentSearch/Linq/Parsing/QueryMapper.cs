// Stand-in for the host's Sitecore.ContentSearch.Linq.Parsing.QueryMapper: turns an optimized query into the provider's own query.
namespace Sitecore.ContentSearch.Linq.Parsing
{
  public abstract class QueryMapper<TQuery>
  {
    public IIndexValueFormatter ValueFormatter { get; set; }

    public abstract TQuery MapQuery(IndexQuery query);
  }
}
