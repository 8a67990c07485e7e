// Stand-in for the host's Sitecore.ContentSearch.Linq.QueryableExtensions: the search operators a site developer adds to a LINQ query.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Sitecore.ContentSearch.Linq
{
  public static class QueryableExtensions
  {
    /// <summary>Asks the index for a facet on the selected field; values found on fewer than minimumResultCount results, or not in filterValues when given, are left out.</summary>
    public static IQueryable<TSource> FacetOn<TSource, TKey>(this IQueryable<TSource> source, Expression<Func<TSource, TKey>> keySelector, int minimumResultCount = 0, IEnumerable<string> filterValues = null)
    {
      var method = ((MethodInfo)MethodBase.GetCurrentMethod()).MakeGenericMethod(typeof(TSource), typeof(TKey));
      return source.Provider.CreateQuery<TSource>(Expression.Call(null, method, source.Expression, Expression.Quote(keySelector), Expression.Constant(minimumResultCount), Expression.Constant(filterValues, typeof(IEnumerable<string>))));
    }

    public static SearchResults<TSource> GetResults<TSource>(this IQueryable<TSource> source)
    {
      var method = ((MethodInfo)MethodBase.GetCurrentMethod()).MakeGenericMethod(typeof(TSource));
      return source.Provider.Execute<SearchResults<TSource>>(Expression.Call(null, method, source.Expression));
    }

    public static FacetResults GetFacets<TSource>(this IQueryable<TSource> source)
    {
      var method = ((MethodInfo)MethodBase.GetCurrentMethod()).MakeGenericMethod(typeof(TSource));
      return source.Provider.Execute<FacetResults>(Expression.Call(null, method, source.Expression));
    }
  }
}
