/*
 * Gives a numerical rule condition two paths that share one operator ID. GetQueryExpression builds
 * a search expression that compares the indexed field with the value, and Execute parses the
 * item's field and compares it in memory. The static GetComparison and Compare hold the operator
 * table, and the date condition calls them as well. Both methods must keep the same six operator
 * IDs, so that the query and the in-memory test agree.
 */
using System;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.LinqBase;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules.Conditions
{
  /// <summary>
  /// Compares a numerical field with a value, with one of the numerical operators.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class NumericalFieldCondition<T> : WhenCondition<T>, IAldevelCondition<T> where T : RuleContext
  {
    public string FieldName { get; set; }

    public string OperatorId { get; set; }

    public int Value { get; set; }

    public virtual Expression GetQueryExpression(ConditionContext p_Context)
    {
      var comparison = GetComparison(OperatorId);
      // The constant is built as a decimal, because Expression comparison nodes need both operands
      // to share a type; it must match the type of the field expression.
      return comparison == null ? Expression.Constant(true) : comparison(GetTypedFieldValueExpression(p_Context), Expression.Constant((decimal) Value));
    }

    public void ValidateCondition(ErrorReport p_Report)
    {
      Precondition.NotNull(p_Report, () => p_Report);

      if (GetComparison(OperatorId) == null)
      {
        p_Report.AddError(LocalizedStringFetcherFactory.GetDefault()["You must select an operator."]);
      }
    }

    public RuleCondition<T> GetWrappedCondition()
    {
      return this;
    }

    protected override bool Execute(T p_RuleContext)
    {
      int fieldValue;
      // TryParse leaves 0 when the field is empty, missing or not an integer, so such an item
      // compares as 0. For example, it matches less than 5.
      int.TryParse(p_RuleContext.Item[FieldName], out fieldValue);

      return GetResultAccordingToFieldValue(fieldValue);
    }

    protected bool GetResultAccordingToFieldValue(int p_FieldValue)
    {
      // CompareTo gives the sign of the field value compared with the value. For example, 7
      // against 5 is positive, which meets greater than and not equal.
      return Compare(OperatorId, p_FieldValue.CompareTo(Value));
    }

    protected virtual Expression GetTypedFieldValueExpression(ConditionContext p_Context)
    {
      return Expression.Call(typeof(SearchResultItemExtensions), "GetNumericalFieldValue", new[] { p_Context.ParameterType }, p_Context.ParameterExpression, Expression.Constant(FieldName));
    }

    /// <summary>
    /// Gets the comparison of the operator, or null for an unknown operator.
    /// </summary>
    internal static Func<Expression, Expression, Expression> GetComparison(string p_OperatorId)
    {
      switch (p_OperatorId)
      {
        case SitecoreIDs.NumericalOperators.EQUALS: return Expression.Equal;
        case SitecoreIDs.NumericalOperators.NOT_EQUAL: return Expression.NotEqual;
        case SitecoreIDs.NumericalOperators.GREATER_THAN: return Expression.GreaterThan;
        case SitecoreIDs.NumericalOperators.GREATER_THAN_OR_EQUAL: return Expression.GreaterThanOrEqual;
        case SitecoreIDs.NumericalOperators.LESS_THAN: return Expression.LessThan;
        case SitecoreIDs.NumericalOperators.LESS_THAN_OR_EQUAL: return Expression.LessThanOrEqual;
        // Null lets callers tell an unknown or empty operator apart from a valid one:
        // GetQueryExpression turns it into constant true, and ValidateCondition into an error.
        default: return null;
      }
    }

    /// <summary>
    /// Tells whether a comparison result (field value compared with the value) meets the operator.
    /// </summary>
    internal static bool Compare(string p_OperatorId, int p_Comparison)
    {
      switch (p_OperatorId)
      {
        case SitecoreIDs.NumericalOperators.EQUALS: return p_Comparison == 0;
        case SitecoreIDs.NumericalOperators.NOT_EQUAL: return p_Comparison != 0;
        case SitecoreIDs.NumericalOperators.GREATER_THAN: return p_Comparison > 0;
        case SitecoreIDs.NumericalOperators.GREATER_THAN_OR_EQUAL: return p_Comparison >= 0;
        case SitecoreIDs.NumericalOperators.LESS_THAN: return p_Comparison < 0;
        case SitecoreIDs.NumericalOperators.LESS_THAN_OR_EQUAL: return p_Comparison <= 0;
        // An unknown operator makes the in-memory test fail, while the query path lets every item
        // through.
        default: return false;
      }
    }
  }
}
