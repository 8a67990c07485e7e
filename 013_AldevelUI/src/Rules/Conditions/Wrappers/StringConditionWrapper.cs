/*
 * Turns a host string condition into a search query expression. The subclass supplies the field
 * expression and the constant expression, and the operator picked in the rule decides how they are
 * joined. Case-sensitive equality and inequality go through the ExactMatch extension, and the
 * case-insensitive forms use plain equality nodes. Contains, starts-with and ends-with call the
 * string methods of the same names, and a regular expression goes through the Matches extension.
 */
using System;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.LinqBase;
using Sitecore.ContentSearch.Linq;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules.Conditions.Wrappers
{
    /// <summary>
    /// Wraps a host string operator condition: the field and the constant chosen by the subclass are
    /// compared with the condition's operator.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public abstract class StringConditionWrapper<T, TCondition> : ConditionWrapper<T>
        where T : RuleContext
        where TCondition : StringOperatorCondition<T>
    {
        protected StringConditionWrapper(TCondition p_Condition) : base(p_Condition)
        {
        }

        public override Expression GetQueryExpression(ConditionContext p_Context)
        {
            Precondition.NotNull(p_Context, () => p_Context);

            // The cast holds because the constructor accepts only a TCondition.
            var condition = (TCondition)Condition;
            // Both expressions are built from the query's single parameter, so the result is a
            // predicate over that one parameter.
            Expression field = GetFieldExpression(p_Context.ParameterExpression, condition);
            Expression constant = GetConstantExpression(p_Context.ParameterExpression, condition);

            switch (condition.GetOperator())
            {
                case StringConditionOperator.Equals:
                    return Expression.Call(typeof(AldevelQueryableExtensions), "ExactMatch", null, field, constant);
                case StringConditionOperator.CaseInsensitivelyEquals:
                    return Expression.Equal(field, constant);
                case StringConditionOperator.NotEquals:
                    return Expression.Not(Expression.Call(typeof(AldevelQueryableExtensions), "ExactMatch", null, field, constant));
                case StringConditionOperator.NotCaseInsensitivelyEquals:
                    return Expression.NotEqual(field, constant);
                case StringConditionOperator.Contains:
                    return Expression.Call(field, "Contains", null, constant);
                case StringConditionOperator.StartsWith:
                    return Expression.Call(field, "StartsWith", null, constant);
                case StringConditionOperator.EndsWith:
                    return Expression.Call(field, "EndsWith", null, constant);
                case StringConditionOperator.MatchesRegularExpression:
                    return Expression.Call(typeof(MethodExtensions), "Matches", null, field, constant);
                default:
                    // An unknown operator gives constant true, so the wrapped condition does not
                    // narrow the query.
                    return Expression.Constant(true);
            }
        }

        protected abstract Expression GetFieldExpression(ParameterExpression p_Instance, TCondition p_Condition);

        protected abstract Expression GetConstantExpression(ParameterExpression p_Instance, TCondition p_Condition);
    }
}
