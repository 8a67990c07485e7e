using System;
using System.Linq.Expressions;
using Sitecore.Rules;
using Sitecore.Rules.Conditions.FieldConditions;

namespace Aldevel.UI.Rules.Conditions.Wrappers
{
    /// <summary>
    /// Class that wrap the <see cref="WhenField{T}"/>.
    /// </summary>
    /// <typeparam name="T">Type of <see cref="RuleContext"/></typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class WhenFieldWrapper<T> : StringConditionWrapper<T, WhenField<T>>
        where T : RuleContext
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="WhenFieldWrapper{T}"/> class.        
        /// </summary>
        /// <param name="p_Condition">The <see cref="Sitecore"/> condition that will be wrapped.</param>
        public WhenFieldWrapper(WhenField<T> p_Condition) : base(p_Condition)
        {
        }

        /// <summary>
        /// Get the expression of the field.
        /// </summary>
        /// <param name="p_Instance"></param>
        /// <param name="p_Condition"></param>
        /// <returns></returns>
        protected override Expression GetFieldExpression(ParameterExpression p_Instance, WhenField<T> p_Condition)
        {
            // The field name chosen in the rule is used as typed to index the search item.
            return SitecoreUtilities.GetFieldIndexerExpression(p_Instance, p_Condition.FieldName);
        }

        /// <summary>
        /// Get the expression of the constant that will be compared with the field.
        /// </summary>
        /// <param name="p_Instance"></param>
        /// <param name="p_Condition"></param>
        /// <returns></returns>
        protected override Expression GetConstantExpression(ParameterExpression p_Instance, WhenField<T> p_Condition)
        {
            // The value is passed unchanged, with no case or format normalization.
            // ItemIdConditionWrapper overrides this to normalize values that parse as IDs.
            return Expression.Constant(p_Condition.Value);
        }
    }
}
