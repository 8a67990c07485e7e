// Stand-in for the host's Sitecore.ContentSearch.Linq.Common.IPredefinedQueryAttribute: an attribute on a result type that adds a filter to every query for that type.
using System.Linq;
using Sitecore.ContentSearch.Linq.Parsing;

namespace Sitecore.ContentSearch.Linq.Common
{
  public interface IPredefinedQueryAttribute
  {
    IQueryable ApplyFilter(IQueryable queryable, IIndexValueFormatter valueFormatter);
  }
}
