// Stand-in for the host's Sitecore.ContentSearch.Linq.Indexing.Index: an index as the LINQ layer queries it (runs mapped queries).
using System.Collections.Generic;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Parsing;

namespace Sitecore.ContentSearch.Linq.Indexing
{
  public abstract class Index<TQuery> : IHasTraceWriter
  {
    public ITraceWriter TraceWriter { get; set; }

    protected abstract FieldNameTranslator FieldNameTranslator { get; }

    protected abstract QueryMapper<TQuery> QueryMapper { get; }

    protected abstract IQueryOptimizer QueryOptimizer { get; }

    protected abstract IIndexValueFormatter ValueFormatter { get; }

    /// <summary>Runs a query that ends with a scalar operation (Count, First, GetResults, ...).</summary>
    public abstract TResult Execute<TResult>(TQuery query);

    /// <summary>Runs a query whose results are enumerated.</summary>
    public abstract IEnumerable<TElement> FindElements<TElement>(TQuery query);
  }
}
