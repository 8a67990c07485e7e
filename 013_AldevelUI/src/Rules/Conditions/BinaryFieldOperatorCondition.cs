/*
 * Abstract base for rule conditions that test whether a typed field value lies between two
 * configured values. It holds the field name, the operator ID and two raw values, checks that a
 * field name and an operator are present, and turns the condition into a LINQ expression for
 * search queries. Subclasses supply the typed field accessor, the two bound expressions and bound
 * initialisation. The base class uses one of four operator IDs to decide which ends are inclusive
 * and joins the two comparisons with AndAlso. GetWrappedCondition returns the instance itself.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.UI.Helpers;
using Sitecore.Data.Items;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Aldevel.UI.Rules.Conditions
{
  /// <summary>
  ///   Provides a unified interface for binary field operator conditions.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public abstract class BinaryFieldOperatorCondition<TContext, TValue> : WhenCondition<TContext>, IAldevelCondition<TContext> where TContext : RuleContext
  {
    /// <summary>
    /// The parameterless constructor uses the Sitecore-backed string fetcher and helper.
    /// </summary>
    protected BinaryFieldOperatorCondition() : this(new SitecoreLocalizedStringFetcher(), new SitecoreHelper())
    {
    }

    protected BinaryFieldOperatorCondition(ILocalizedStringFetcher p_LocalizedStringFetcher, ISitecoreHelper p_SitecoreHelper)
    {
      // Both dependencies are checked with Precondition.NotNull before they are stored.
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
      Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);

      m_LocalizedStringFetcher = p_LocalizedStringFetcher;
      m_SitecoreHelper = p_SitecoreHelper;
    }

    /// <summary>
    ///   Gets the condition as an expression.
    /// </summary>
    public virtual Expression GetQueryExpression(ConditionContext p_Context)
    {
      Expression expression;

      // In each case the first factory compares the field with the lower bound and the second
      // compares it with the upper bound. For example, the second ID yields field >= lower AndAlso
      // field <= upper.
      switch (OperatorId)
      {
        case "{58B41C65-4BCA-4AA6-A641-5AE9D3426D07}":
          expression = BuildBinaryExpression(Expression.GreaterThan, Expression.LessThan, p_Context);
          break;
        case "{9B9DE64E-4E78-407D-8740-5BDCC2B6AC13}":
          expression = BuildBinaryExpression(Expression.GreaterThanOrEqual, Expression.LessThanOrEqual, p_Context);
          break;
        case "{45153D15-FBF7-4080-BCBE-388FACF3A561}":
          expression = BuildBinaryExpression(Expression.GreaterThanOrEqual, Expression.LessThan, p_Context);
          break;
        case "{B56976AB-A7AB-4CDC-939A-AD7C2446CBEA}":
          expression = BuildBinaryExpression(Expression.GreaterThan, Expression.LessThanOrEqual, p_Context);
          break;
        default:
          m_Logger.Debug(string.Format("Unknown operator ID \"{0}\". Returning true expression.", OperatorId));
          // A constant true expression leaves the query unfiltered by this condition rather than
          // excluding every result.
          expression = Expression.Constant(true);
          break;
      }
      return expression;
    }

    /// <summary>
    ///   Always returns <c>this</c>.
    /// </summary>
    public RuleCondition<TContext> GetWrappedCondition()
    {
      return this;
    }

    /// <summary>
    /// Problems are added to the report instead of being thrown. The two checks are independent, so
    /// both messages can appear. A whitespace-only value counts as missing. FirstValue and
    /// SecondValue are not validated.
    /// </summary>
    public void ValidateCondition(ErrorReport p_Report)
    {
      Precondition.NotNull(p_Report, () => p_Report);

      if (String.IsNullOrWhiteSpace(FieldName))
      {
        p_Report.AddError(m_LocalizedStringFetcher["You must enter a field name."]);
      }

      if (String.IsNullOrWhiteSpace(OperatorId))
      {
        p_Report.AddError(m_LocalizedStringFetcher["You must select an operator."]);
      }
    }

    protected abstract Expression GetTypedFieldValueExpression(ConditionContext p_Context);
    protected abstract Expression GetTypedLowerBoundExpression(ConditionContext p_Context);
    protected abstract Expression GetTypedUpperBoundExpression(ConditionContext p_Context);
    protected abstract void InitializeBounds();

    /// <summary>
    /// The same field expression object is used on both sides of AndAlso, so it appears twice in
    /// the resulting tree. The bound expressions are requested lower first, then field, then upper.
    /// </summary>
    private Expression BuildBinaryExpression(Func<Expression, Expression, Expression> p_FirstMethod, Func<Expression, Expression, Expression> p_SecondMethod, ConditionContext p_Context)
    {
      Expression lowerBoundExpression = GetTypedLowerBoundExpression(p_Context);
      Expression typedFieldExpression = GetTypedFieldValueExpression(p_Context);
      Expression upperBoundExpression = GetTypedUpperBoundExpression(p_Context);
      return Expression.AndAlso(p_FirstMethod.Invoke(typedFieldExpression, lowerBoundExpression), p_SecondMethod.Invoke(typedFieldExpression, upperBoundExpression));
    }

    public string FieldName
    {
      get;
      set;
    }

    /// <summary>
    /// This is not necessarily the lower bound: the date subclass orders FirstValue and SecondValue
    /// when it builds its bounds.
    /// </summary>
    public TValue FirstValue
    {
      get;
      set;
    }

    public string OperatorId
    {
      get;
      set;
    }

    public TValue SecondValue
    {
      get;
      set;
    }

    /// <summary>
    /// The fetcher supplies the localised validation messages.
    /// </summary>
    private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;
    private readonly ISitecoreHelper m_SitecoreHelper;
    private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
  }
}
