using System;
using System.Linq.Expressions;
using Sitecore.Data;
using Sitecore.Rules;
using Sitecore.Rules.Conditions.FieldConditions;
using Sitecore.Rules.Conditions.ItemConditions;

namespace Aldevel.UI.Rules.Conditions.Wrappers.Items
{
    /// <summary>
    /// Class that wrap the <see cref="WhenField{T}"/>.
    /// </summary>
    /// <typeparam name="T">Type of <see cref="RuleContext"/></typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public partial class ItemIdConditionWrapper<T> : WhenFieldWrapper<T>
        where T : RuleContext
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="ItemIdConditionWrapper{T}"/> class: the item ID
        /// is compared with the indexed "_id" field.
        /// </summary>
        /// <param name="p_Condition">The <see cref="Sitecore"/> condition that will be wrapped.</param>
        public ItemIdConditionWrapper(ItemIdCondition<T> p_Condition) : base(new WhenField<T> { FieldName = "_id", OperatorId = p_Condition.OperatorId, Value = p_Condition.Value })
        {
        }

        /// <summary>
        /// Get the expression of the constant that will be compared with the field.
        /// </summary>
        /// <param name="p_Instance"></param>
        /// <param name="p_Condition"></param>
        /// <returns></returns>
        protected override Expression GetConstantExpression(ParameterExpression p_Instance, WhenField<T> p_Condition)
        {
            Expression expression;

            // Only values that ID.IsID accepts are rewritten. Any other value is compared exactly
            // as entered.
            if (ID.IsID(p_Condition.Value))
            {
                // The value is lowercased and the braces and dashes are removed. For example,
                // "{0A1B2C3D-4E5F-0000-0000-00000000AB12}" becomes
                // "0a1b2c3d4e5f0000000000000000ab12", the same 32-digit form that
                // Guid.ToString("N") gives.
                expression = Expression.Constant(p_Condition.Value.ToLowerInvariant().TrimStart('{').TrimEnd('}').Replace("-", ""));
            }
            else
            {
                // This falls back to the raw value from WhenFieldWrapper.
                expression = base.GetConstantExpression(p_Instance, p_Condition);
            }

            return expression;
        }

    }
}
