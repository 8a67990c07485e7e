/*
 * Routes Sitecore's LINQ parsing of method calls and member access through a pluggable helper,
 * while still letting that helper reach the stock Sitecore parsing logic. The constructor gives
 * the helper a reference back to this parser. The two visit overrides forward to the helper, which
 * calls back through the explicitly implemented accessor interface. Each accessor member invokes
 * the ExpressionParser base version directly.
 */
namespace Aldevel.SearchProvider.Linq
{
  using System;
  using System.Linq.Expressions;
  using Aldevel.SearchProvider.LinqBase;
  using Framework.CNL;
  using Sitecore.ContentSearch.Linq.Common;
  using Sitecore.ContentSearch.Linq.Nodes;
  using Sitecore.ContentSearch.Linq.Parsing;

  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelExpressionParser : ExpressionParser, IExpressionParser, IBaseExpressionParserAccessor
  {
    /// <summary>
    /// Helper that receives the method-call and member-access visits. It holds a link back to this
    /// parser, which the constructor sets.
    /// </summary>
    private readonly IExpressionParserBase m_ExpressionParserBase;

    /// <summary>
    /// Uses a new AldevelExpressionParserBase per parser, so the accessor link is never shared
    /// between parser instances.
    /// </summary>
    public AldevelExpressionParser(Type p_Type, Type p_ItemType, FieldNameTranslator p_FieldNameTranslator)
      : this(p_Type, p_ItemType, p_FieldNameTranslator, new AldevelExpressionParserBase())
    {
    }

    public AldevelExpressionParser(Type p_Type, Type p_ItemType, FieldNameTranslator p_FieldNameTranslator, IExpressionParserBase p_ExpressionParserBase)
      : base(p_Type, p_ItemType, p_FieldNameTranslator)
    {
      Precondition.NotNull(p_ExpressionParserBase, () => p_ExpressionParserBase);

      m_ExpressionParserBase = p_ExpressionParserBase;
      // This link must exist before any visit, because the forwarded visits rely on it to reach
      // the base parsing methods.
      m_ExpressionParserBase.BaseExpressionParserAccessor = this;
    }

    protected override QueryNode VisitMethodCall(MethodCallExpression p_MethodCall)
    {
      return m_ExpressionParserBase.VisitMethodCall(p_MethodCall);
    }

    protected override QueryNode VisitMemberAccess(MemberExpression p_Expression)
    {
      return m_ExpressionParserBase.VisitMemberAccess(p_Expression);
    }

    #region IBaseExpressionParserAccessor implementations

    /// <summary>
    /// These explicit implementations are reachable only through the accessor interface, so the
    /// helper can use them without them becoming part of the parser's public surface.
    /// </summary>
    T IBaseExpressionParserAccessor.Convert<T>(Expression p_Expression)
    {
      return base.Convert<T>(p_Expression);
    }

    Expression IBaseExpressionParserAccessor.StripQuotes(Expression p_Expression)
    {
      return base.StripQuotes(p_Expression);
    }

    QueryNode IBaseExpressionParserAccessor.Visit(Expression p_Expression)
    {
      return base.Visit(p_Expression);
    }

    /// <summary>
    /// This calls the Sitecore implementation directly. Calling the override instead would send the
    /// node back to the helper and recurse without end.
    /// </summary>
    QueryNode IBaseExpressionParserAccessor.VisitMethodCall(MethodCallExpression p_MethodCall)
    {
      return base.VisitMethodCall(p_MethodCall);
    }

    QueryNode IBaseExpressionParserAccessor.VisitFieldIndexer(MethodCallExpression p_MethodCall)
    {
      return base.VisitFieldIndexer(p_MethodCall);
    }

    QueryNode IBaseExpressionParserAccessor.VisitItemProperty(MemberExpression p_Expression)
    {
      return base.VisitItemProperty(p_Expression);
    }

    QueryNode IBaseExpressionParserAccessor.VisitMemberAccess(MemberExpression p_Expression)
    {
      return base.VisitMemberAccess(p_Expression);
    }

    #endregion
  }
}
