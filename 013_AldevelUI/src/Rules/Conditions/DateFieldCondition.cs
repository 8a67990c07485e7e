/*
 * Gives a date rule condition two paths. GetQueryExpression turns it into a search query that
 * compares the indexed date field with the parsed value, and Execute tests one item by comparing
 * its field's date with that same value. Both paths use the operator table of the numerical
 * condition, so the same operator IDs work for dates.
 */
using System;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.LinqBase;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules.Conditions
{
  /// <summary>
  /// Compares a date field with a date, with one of the numerical operators.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class DateFieldCondition<T> : WhenCondition<T>, IAldevelCondition<T> where T : RuleContext
  {
    public string FieldName { get; set; }

    public string OperatorId { get; set; }

    public string Value { get; set; }

    public Expression GetQueryExpression(ConditionContext p_Context)
    {
      var comparison = NumericalFieldCondition<T>.GetComparison(OperatorId);
      // An unknown operator gives a constant true, so the condition filters nothing out of the
      // query instead of throwing; ValidateCondition reports the same case as an error.
      return comparison == null ? Expression.Constant(true) : comparison(
        Expression.Call(typeof(SearchResultItemExtensions), "GetDateFieldValue", new[] { p_Context.ParameterType }, p_Context.ParameterExpression, Expression.Constant(FieldName)),
        Expression.Constant(DateUtilExtensions.ParseDate(Value)));
    }

    public void ValidateCondition(ErrorReport p_Report)
    {
      Precondition.NotNull(p_Report, () => p_Report);

      if (String.IsNullOrWhiteSpace(FieldName))
      {
        p_Report.AddError(LocalizedStringFetcherFactory.GetDefault()["You must enter a field name."]);
      }
      if (NumericalFieldCondition<T>.GetComparison(OperatorId) == null)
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
      // DateTime.Compare gives a negative, zero or positive result, and Compare maps it onto the
      // operator. For example, a field date after the value gives true with greater than.
      return NumericalFieldCondition<T>.Compare(OperatorId, DateTime.Compare(DateUtilExtensions.ParseDate(p_RuleContext.Item[FieldName]), DateUtilExtensions.ParseDate(Value)));
    }
  }
}
