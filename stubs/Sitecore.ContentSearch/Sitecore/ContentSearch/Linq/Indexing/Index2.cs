// Stand-in for the host's Sitecore.ContentSearch.Linq.Indexing.Index<TItem, TQuery>: an index whose items of type TItem are queried through LINQ.
using System.Linq;

namespace Sitecore.ContentSearch.Linq.Indexing
{
  public abstract class Index<TItem, TQuery> : Index<TQuery>
  {
    public abstract IQueryable<TItem> GetQueryable();
  }
}
