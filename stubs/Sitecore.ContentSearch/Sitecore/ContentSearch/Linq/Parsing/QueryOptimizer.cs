// Stand-in for the host's Sitecore.ContentSearch.Linq.Parsing.QueryOptimizer: runs a provider's node visitor over a parsed query.
using Sitecore.ContentSearch.Linq.Nodes;

namespace Sitecore.ContentSearch.Linq.Parsing
{
  public abstract class QueryOptimizer<TState> : IQueryOptimizer where TState : QueryOptimizerState, new()
  {
    public virtual IndexQuery Optimize(IndexQuery query)
    {
      return new IndexQuery(Visit(query.RootNode, new TState()));
    }

    protected abstract QueryNode Visit(QueryNode node, TState state);
  }
}
