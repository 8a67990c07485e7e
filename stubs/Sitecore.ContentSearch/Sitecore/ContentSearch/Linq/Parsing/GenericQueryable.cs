// Stand-in for the host's Sitecore.ContentSearch.Linq.Parsing.GenericQueryable: the IQueryable over an index; each query is parsed, optimized, mapped and run by the index.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Indexing;

namespace Sitecore.ContentSearch.Linq.Parsing
{
  /// <summary>
  /// Serves as both the query and its provider: CreateQuery wraps each new expression in another
  /// instance that shares the index, mapper, optimizer, translator and trace writer. Enumeration
  /// and Execute parse, optimize and map the expression, tracing the parsed and optimized trees,
  /// then hand the result to the index. The non-generic overloads reach the generic ones by
  /// reflection.
  /// </summary>
  public class GenericQueryable<TElement, TQuery> : IOrderedQueryable<TElement>, IQueryProvider, IHasTraceWriter
  {
    public GenericQueryable(Index<TElement, TQuery> index, QueryMapper<TQuery> queryMapper, IQueryOptimizer queryOptimizer, FieldNameTranslator fieldNameTranslator)
      : this(index, queryMapper, queryOptimizer, null, typeof(TElement), fieldNameTranslator)
    {
    }

    protected GenericQueryable(Index<TQuery> index, QueryMapper<TQuery> queryMapper, IQueryOptimizer queryOptimizer, Expression expression, Type itemType, FieldNameTranslator fieldNameTranslator)
    {
      Index = index;
      QueryMapper = queryMapper;
      QueryOptimizer = queryOptimizer;
      ItemType = itemType;
      FieldNameTranslator = fieldNameTranslator;
      Expression = expression ?? Expression.Constant(this);
    }

    public Expression Expression { get; private set; }

    public Type ElementType => typeof(TElement);

    public IQueryProvider Provider => this;

    public ITraceWriter TraceWriter { get; set; }

    protected Index<TQuery> Index { get; private set; }

    protected QueryMapper<TQuery> QueryMapper { get; private set; }

    protected IQueryOptimizer QueryOptimizer { get; private set; }

    protected Type ItemType { get; private set; }

    protected FieldNameTranslator FieldNameTranslator { get; private set; }

    public virtual IQueryable<TResult> CreateQuery<TResult>(Expression expression)
    {
      return new GenericQueryable<TResult, TQuery>(Index, QueryMapper, QueryOptimizer, expression, ItemType, FieldNameTranslator) { TraceWriter = TraceWriter };
    }

    public IQueryable CreateQuery(Expression expression)
    {
      var elementType = expression.Type.GetInterfaces().Concat(new[] { expression.Type })
        .First(type => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)).GetGenericArguments()[0];
      return (IQueryable)Invoke("CreateQuery", elementType, expression);
    }

    public TResult Execute<TResult>(Expression expression)
    {
      return Index.Execute<TResult>(GetQuery(expression));
    }

    public object Execute(Expression expression)
    {
      return Invoke("Execute", expression.Type, expression);
    }

    public IEnumerator<TElement> GetEnumerator()
    {
      return Index.FindElements<TElement>(GetQuery(Expression)).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    protected virtual TQuery GetQuery(Expression expression)
    {
      IndexQuery query = new ExpressionParser(typeof(TElement), ItemType, FieldNameTranslator).Parse(expression);
      Trace("Parsed query: " + query);
      query = QueryOptimizer.Optimize(query);
      Trace("Optimized query: " + query);
      return QueryMapper.MapQuery(query);
    }

    private void Trace(string message)
    {
      if (TraceWriter != null)
      {
        TraceWriter.Write(message);
      }
    }

    private object Invoke(string genericMethodName, Type typeArgument, Expression expression)
    {
      try
      {
        return GetType().GetMethods().First(method => method.Name == genericMethodName && method.IsGenericMethodDefinition)
          .MakeGenericMethod(typeArgument).Invoke(this, new object[] { expression });
      }
      catch (TargetInvocationException exception)
      {
        throw exception.InnerException;
      }
    }
  }
}
