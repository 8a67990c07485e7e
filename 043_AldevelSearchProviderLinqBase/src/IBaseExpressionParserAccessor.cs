using System;
using System.Linq.Expressions;
using Sitecore.ContentSearch.Linq.Nodes;

namespace Aldevel.SearchProvider.LinqBase
{
  /// <summary>
  /// Wrapper around Sitecore's ExpressionParser to provide a way to mock its functionalities.
  /// </summary>
  /// <remarks>
  /// This interface will be removed in version 5 of Aldevel for Sitecore.
  /// </remarks>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IBaseExpressionParserAccessor
  {
    /// <summary>
    /// See Sitecore's ExpressionParser.Convert method.
    /// </summary>
    T Convert<T>(Expression p_Expression) where T : Expression;

    /// <summary>
    /// See Sitecore's ExpressionParser.StripQuotes method.
    /// </summary>
    Expression StripQuotes( Expression p_Expression );

    /// <summary>
    /// See Sitecore's ExpressionParser.Visit method.
    /// </summary>
    QueryNode Visit(Expression p_Expression);

    /// <summary>
    /// See Sitecore's ExpressionParser.VisitMethodCall method.
    /// </summary>
    QueryNode VisitMethodCall(MethodCallExpression p_MethodCall);
    /// <summary>
    /// Exposes the parser's visit for field indexer calls so it can be mocked.
    /// </summary>
    QueryNode VisitFieldIndexer(MethodCallExpression p_MethodCall);

    /// <summary>
    /// See Sitecore's ExpressionParser.VisitItemProperty method.
    /// </summary>
    QueryNode VisitItemProperty(MemberExpression p_Expression);

    /// <summary>
    /// See Sitecore's ExpressionParser.VisitMemberAccess method.
    /// </summary>
    QueryNode VisitMemberAccess(MemberExpression p_Expression);
  }
}
