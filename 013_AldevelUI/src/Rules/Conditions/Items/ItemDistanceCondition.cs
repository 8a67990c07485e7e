using System;
using System.Linq.Expressions;
using Aldevel.SearchProvider.LinqBase;

namespace Aldevel.UI.Rules.Conditions.Items
{
    /// <summary>
    /// Rule condition to test compare the number of level to a ancestor of the item. (__distance)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class ItemDistanceCondition<T> : NumericalFieldCondition<T>
        where T : Sitecore.Rules.RuleContext
    {        
        /// <summary>
        /// Get an expression for the field value
        /// </summary>
        /// <returns></returns>
        protected override Expression GetTypedFieldValueExpression(ConditionContext p_Context)
        {
            // A new helper is created on every call.
            var itemHelper = new Helpers.ItemHelper();

            // GetNumericalFieldValue is called with the query's parameter type as its type
            // argument. The field value is computed now, while the expression is built, and stored
            // in the tree as a constant, so later changes to FieldName do not reach an expression
            // that already exists.
            return Expression.Call(typeof(SearchResultItemExtensions), "GetNumericalFieldValue", new []{p_Context.ParameterType }, new Expression[] { p_Context.ParameterExpression, Expression.Constant(itemHelper.GetFieldValueOnItem(FieldName, "value")) });
        }
    }
}
