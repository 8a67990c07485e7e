// Stand-in for the host's Sitecore.ContentSearch.Linq.Parsing.ExpressionParser: turns a LINQ expression over an index into a tree of query nodes.
using System;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Nodes;
using Sitecore.ContentSearch.Linq.Utilities;
using Sitecore.ContentSearch.Linq.Visitors;

namespace Sitecore.ContentSearch.Linq.Parsing
{
  /// <summary>
  /// Walks a LINQ expression from the outermost call inward and wraps the node built for each
  /// call's source argument, so the first operator written ends up deepest in the tree. Parts that
  /// read no lambda parameter are compiled, run at once and kept as ConstantNodes, and members of
  /// the searched item become FieldNodes named by FieldNameTranslator. Comparisons keep the field
  /// on the left and flip the operator, so 5 &lt; x.Price gives GreaterThan(Price, 5).
  /// ids.Contains(x.Id) with ids {1, 2} gives Or(Equal(Id, 1), Equal(Id, 2)), and an empty list
  /// gives MatchNone. Unsupported expression kinds, methods and member chains throw
  /// NotSupportedException.
  /// </summary>
  public class ExpressionParser
  {
    public ExpressionParser(Type elementType, Type itemType, FieldNameTranslator fieldNameTranslator)
    {
      ElementType = elementType;
      ItemType = itemType;
      FieldNameTranslator = fieldNameTranslator;
    }

    protected Type ElementType { get; private set; }

    protected Type ItemType { get; private set; }

    protected FieldNameTranslator FieldNameTranslator { get; private set; }

    public IndexQuery Parse(Expression expression)
    {
      return new IndexQuery(Visit(expression));
    }

    protected virtual QueryNode Visit(Expression expression)
    {
      switch (expression.NodeType)
      {
        case ExpressionType.Call:
          return VisitMethodCall((MethodCallExpression)expression);
        case ExpressionType.MemberAccess:
          return VisitMemberAccess((MemberExpression)expression);
        case ExpressionType.Constant:
          return new ConstantNode(((ConstantExpression)expression).Value, expression.Type);
        case ExpressionType.Quote:
          return Visit(StripQuotes(expression));
        case ExpressionType.Lambda:
          return Visit(((LambdaExpression)expression).Body);
        case ExpressionType.AndAlso:
        case ExpressionType.And:
          return new AndNode(Visit(((BinaryExpression)expression).Left), Visit(((BinaryExpression)expression).Right));
        case ExpressionType.OrElse:
        case ExpressionType.Or:
          return new OrNode(Visit(((BinaryExpression)expression).Left), Visit(((BinaryExpression)expression).Right));
        case ExpressionType.Equal:
        case ExpressionType.NotEqual:
        case ExpressionType.LessThan:
        case ExpressionType.LessThanOrEqual:
        case ExpressionType.GreaterThan:
        case ExpressionType.GreaterThanOrEqual:
          return VisitComparison((BinaryExpression)expression);
      }

      if (!UsesParameter(expression))
      {
        return new ConstantNode(ExpressionEvaluator.Evaluate(expression), expression.Type);
      }

      switch (expression.NodeType)
      {
        case ExpressionType.Not:
          return new NotNode(Visit(((UnaryExpression)expression).Operand));
        case ExpressionType.Convert:
        case ExpressionType.ConvertChecked:
          return Visit(((UnaryExpression)expression).Operand);
      }

      throw new NotSupportedException(string.Format("The expression '{0}' ({1}) is not supported by the search index.", expression, expression.NodeType));
    }

    protected virtual QueryNode VisitMethodCall(MethodCallExpression methodCall)
    {
      Type declaringType = methodCall.Method.DeclaringType;
      string name = methodCall.Method.Name;
      if (declaringType == typeof(Queryable))
      {
        return VisitQueryableMethod(methodCall);
      }

      if (declaringType == typeof(QueryableExtensions))
      {
        return VisitQueryableExtensionsMethod(methodCall);
      }

      if (UsesParameter(methodCall))
      {
        if (declaringType == typeof(MethodExtensions))
        {
          var field = Visit(methodCall.Arguments[0]);
          var value = Visit(methodCall.Arguments[1]);
          return name == "Like" ? (QueryNode)new LikeNode(field, value) : new MatchesNode(field, value);
        }

        if (declaringType == typeof(string) && methodCall.Object != null && methodCall.Arguments.Count == 1)
        {
          var field = Visit(methodCall.Object);
          var value = Visit(methodCall.Arguments[0]);
          switch (name)
          {
            case "Contains":
              return new ContainsNode(field, value);
            case "StartsWith":
              return new StartsWithNode(field, value);
            case "EndsWith":
              return new EndsWithNode(field, value);
            case "Equals":
              return new EqualNode(field, value);
          }
        }
        else if (name == "Contains")
        {
          return VisitContains(methodCall);
        }
        else if (name == "get_Item" && methodCall.Object != null)
        {
          return VisitFieldIndexer(methodCall);
        }

        throw new NotSupportedException(string.Format("The method '{0}.{1}' is not supported by the search index.", declaringType.Name, name));
      }

      return new ConstantNode(ExpressionEvaluator.Evaluate(methodCall), methodCall.Type);
    }

    protected virtual QueryNode VisitMemberAccess(MemberExpression expression)
    {
      if (!UsesParameter(expression))
      {
        return new ConstantNode(ExpressionEvaluator.Evaluate(expression), expression.Type);
      }

      if (expression.Expression != null && expression.Expression.NodeType == ExpressionType.Parameter)
      {
        return VisitItemProperty(expression);
      }

      throw new NotSupportedException(string.Format("The member access '{0}' is not supported by the search index: only members of the searched item are fields.", expression));
    }

    /// <summary>A member of the searched item: the index field it is stored in.</summary>
    protected virtual QueryNode VisitItemProperty(MemberExpression expression)
    {
      return new FieldNode(FieldNameTranslator.GetIndexFieldName(expression.Member), expression.Type);
    }

    /// <summary>An indexer or field reader call whose last argument names the field, e.g. item["title"].</summary>
    protected virtual QueryNode VisitFieldIndexer(MethodCallExpression methodCall)
    {
      var fieldName = System.Convert.ToString(ExpressionEvaluator.Evaluate(methodCall.Arguments.Last()));
      return new FieldNode(FieldNameTranslator.GetIndexFieldName(fieldName), methodCall.Type);
    }

    protected virtual T Convert<T>(Expression expression) where T : Expression
    {
      var converted = expression as T;
      if (converted == null)
      {
        throw new NotSupportedException(string.Format("The expression '{0}' is not a {1}.", expression, typeof(T).Name));
      }

      return converted;
    }

    protected virtual Expression StripQuotes(Expression expression)
    {
      while (expression.NodeType == ExpressionType.Quote)
      {
        expression = ((UnaryExpression)expression).Operand;
      }

      return expression;
    }

    protected static bool UsesParameter(Expression expression)
    {
      return ParameterMembersVisitor.Run(expression).UsesParameter;
    }

    private QueryNode VisitQueryableMethod(MethodCallExpression methodCall)
    {
      var name = methodCall.Method.Name;
      var source = Visit(methodCall.Arguments[0]);
      bool allowDefault = name.EndsWith("OrDefault", StringComparison.Ordinal);
      switch (name)
      {
        case "Where":
          return new WhereNode(source, VisitLambda(methodCall, 1));
        case "Take":
          return new TakeNode(source, (int)ExpressionEvaluator.Evaluate(methodCall.Arguments[1]));
        case "Skip":
          return new SkipNode(source, (int)ExpressionEvaluator.Evaluate(methodCall.Arguments[1]));
        case "OrderBy":
        case "ThenBy":
        case "OrderByDescending":
        case "ThenByDescending":
          var field = GetField(methodCall, 1);
          return new OrderByNode(source, field.FieldKey, field.FieldType, name.EndsWith("Descending", StringComparison.Ordinal) ? SortDirection.Descending : SortDirection.Ascending);
        case "Select":
          var lambda = Convert<LambdaExpression>(StripQuotes(methodCall.Arguments[1]));
          var fieldNames = ParameterMembersVisitor.Run(lambda).Members.Select(member => FieldNameTranslator.GetIndexFieldName(member)).Distinct().ToArray();
          return new SelectNode(source, lambda, fieldNames);
        case "Count":
        case "LongCount":
          return new CountNode(source, VisitOptionalPredicate(methodCall), name == "LongCount");
        case "Any":
          return new AnyNode(source, VisitOptionalPredicate(methodCall));
        case "All":
          return new AllNode(source, VisitLambda(methodCall, 1));
        case "First":
        case "FirstOrDefault":
          return new FirstNode(source, VisitOptionalPredicate(methodCall), allowDefault);
        case "Last":
        case "LastOrDefault":
          return new LastNode(source, VisitOptionalPredicate(methodCall), allowDefault);
        case "Single":
        case "SingleOrDefault":
          return new SingleNode(source, VisitOptionalPredicate(methodCall), allowDefault);
        case "ElementAt":
        case "ElementAtOrDefault":
          return new ElementAtNode(source, (int)ExpressionEvaluator.Evaluate(methodCall.Arguments[1]), allowDefault);
        case "Max":
          return new MaxNode(GetField(methodCall, 1), source);
        case "Min":
          return new MinNode(GetField(methodCall, 1), source);
        case "Cast":
        case "OfType":
          return new CastNode(source, methodCall.Method.GetGenericArguments()[0]);
      }

      throw new NotSupportedException(string.Format("The query method '{0}' is not supported by the search index.", name));
    }

    private QueryNode VisitQueryableExtensionsMethod(MethodCallExpression methodCall)
    {
      var source = Visit(methodCall.Arguments[0]);
      switch (methodCall.Method.Name)
      {
        case "FacetOn":
          var filterValues = (System.Collections.Generic.IEnumerable<string>)ExpressionEvaluator.Evaluate(methodCall.Arguments[3]);
          return new FacetOnNode(source, GetField(methodCall, 1).FieldKey, (int)ExpressionEvaluator.Evaluate(methodCall.Arguments[2]), filterValues);
        case "GetFacets":
          return new GetFacetsNode(source);
        default:
          return new GetResultsNode(source, GetResultsOptions.Default);
      }
    }

    /// <summary>A collection field holding a value, or a field equal to one of a list of values.</summary>
    private QueryNode VisitContains(MethodCallExpression methodCall)
    {
      var collection = methodCall.Object ?? methodCall.Arguments[0];
      var value = methodCall.Arguments[methodCall.Arguments.Count - 1];
      if (UsesParameter(collection))
      {
        return new EqualNode(Visit(collection), Visit(value));
      }

      var field = Visit(value);
      QueryNode result = null;
      foreach (var item in (IEnumerable)ExpressionEvaluator.Evaluate(collection))
      {
        var equal = new EqualNode(field, new ConstantNode(item, value.Type));
        result = result == null ? (QueryNode)equal : new OrNode(result, equal);
      }

      return result ?? new MatchNoneNode();
    }

    private QueryNode VisitComparison(BinaryExpression expression)
    {
      var left = Visit(expression.Left);
      var right = Visit(expression.Right);
      var nodeType = expression.NodeType;
      if (left is ConstantNode && !(right is ConstantNode))
      {
        var swapped = left;
        left = right;
        right = swapped;
        nodeType = nodeType == ExpressionType.LessThan ? ExpressionType.GreaterThan
          : nodeType == ExpressionType.GreaterThan ? ExpressionType.LessThan
          : nodeType == ExpressionType.LessThanOrEqual ? ExpressionType.GreaterThanOrEqual
          : nodeType == ExpressionType.GreaterThanOrEqual ? ExpressionType.LessThanOrEqual
          : nodeType;
      }

      switch (nodeType)
      {
        case ExpressionType.Equal:
          return new EqualNode(left, right);
        case ExpressionType.NotEqual:
          return new NotEqualNode(left, right);
        case ExpressionType.LessThan:
          return new LessThanNode(left, right);
        case ExpressionType.LessThanOrEqual:
          return new LessThanOrEqualNode(left, right);
        case ExpressionType.GreaterThan:
          return new GreaterThanNode(left, right);
        default:
          return new GreaterThanOrEqualNode(left, right);
      }
    }

    private QueryNode VisitLambda(MethodCallExpression methodCall, int index)
    {
      return Visit(Convert<LambdaExpression>(StripQuotes(methodCall.Arguments[index])).Body);
    }

    private QueryNode VisitOptionalPredicate(MethodCallExpression methodCall)
    {
      return methodCall.Arguments.Count > 1 ? VisitLambda(methodCall, 1) : new MatchAllNode();
    }

    private FieldNode GetField(MethodCallExpression methodCall, int index)
    {
      var field = VisitLambda(methodCall, index) as FieldNode;
      if (field == null)
      {
        throw new NotSupportedException(string.Format("The selector of '{0}' must read an index field of the item.", methodCall.Method.Name));
      }

      return field;
    }
  }
}
