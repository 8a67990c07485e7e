using System;
using System.Linq.Expressions;
using Sitecore.ContentSearch.Linq.Nodes;

namespace Aldevel.SearchProvider.LinqBase
{
  /// <summary>
  /// Wrapper around Sitecore's ExpressionParserBase to provide a way to mock its functionalities.
  /// </summary>
  /// <remarks>
  /// This interface will be removed in version 5 of Aldevel for Sitecore.
  /// </remarks>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IExpressionParserBase
  {
    /// <summary>
    /// See Sitecore's ExpressionParserBase.ExpressionParser property.
    /// </summary>
    IBaseExpressionParserAccessor BaseExpressionParserAccessor { get; set; }

    /// <summary>
    /// See Sitecore's ExpressionParserBase.GetMethodArguments method.
    /// </summary>
    Expression[] GetMethodArguments( MethodCallExpression p_MethodCall, int p_ExpectedArgumentsCount );

    /// <summary>
    /// See Sitecore's ExpressionParserBase.VisitMethodCall method.
    /// </summary>
    QueryNode VisitMethodCall( MethodCallExpression p_MethodCall );

    /// <summary>
    /// See Sitecore's ExpressionParserBase.VisitMemberAccess method.
    /// </summary>
    QueryNode VisitMemberAccess(MemberExpression p_Expression);
  }
}
