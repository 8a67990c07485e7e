using System;
using System.Linq.Expressions;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules.Conditions.Wrappers
{
    /// <summary>
    /// Class that wrap the <see cref="OrCondition{T}"/>.
    /// </summary>
    /// <typeparam name="T">Type of <see cref="RuleContext"/></typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class OrConditionWrapper<T> : GroupedConditionWrapper<T>
        where T : RuleContext
    {
        /// <summary>
        /// Get the left operand condition from the <see cref="Sitecore"/>'s <see cref="Condition"/>
        /// and return it in a wrapped condition
        /// </summary>
        internal IAldevelCondition<T> LeftOperand
        {
            // Re-created through the factory on every read, like RightOperand.
            get
            {                
                // The cast holds because every constructor either receives an OrCondition<T> or
                // builds one from the two operands.
                var andAction = (OrCondition<T>)Condition;
                return ConditionFactory.GetCondition(andAction.LeftOperand);
            }
        }

        /// <summary>
        /// Get the right operand condition from the <see cref="Sitecore"/>'s <see cref="Condition"/>
        /// and return it in a wrapped condition
        /// </summary>
        internal IAldevelCondition<T> RightOperand
        {
            get
            {
                // Same cast as LeftOperand. It reads the right side of the same OrCondition<T>.
                var andAction = (OrCondition<T>)Condition;
                return ConditionFactory.GetCondition(andAction.RightOperand);
            }
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="OrConditionWrapper{T}"/> class.        
        /// </summary>
        /// <param name="p_Condition">The <see cref="Sitecore"/> condition that will be wrapped.</param>
        public OrConditionWrapper(OrCondition<T> p_Condition) : this(p_Condition, new AldevelConditionFactory<T>())
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="OrConditionWrapper{T}"/> class.        
        /// </summary>
        /// <param name="p_Condition">The <see cref="Sitecore"/> condition that will be wrapped.</param>
        /// <param name="p_ConditionFactory">The factory that will create the wrapped conditions (for nested conditions)</param>
        public OrConditionWrapper(OrCondition<T> p_Condition, IAldevelConditionFactory<T> p_ConditionFactory) : base(p_Condition, p_ConditionFactory)
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="OrConditionWrapper{T}"/> class.        
        /// </summary>
        /// <param name="p_LeftOperand">The <see cref="Sitecore"/> left operand that will be wrapped.</param>
        /// <param name="p_RightOperand">The <see cref="Sitecore"/> right operand that will be wrapped.</param>
        public OrConditionWrapper(RuleCondition<T> p_LeftOperand, RuleCondition<T> p_RightOperand) : this(new OrCondition<T>(p_LeftOperand, p_RightOperand))
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="OrConditionWrapper{T}"/> class.        
        /// </summary>
        /// <param name="p_LeftOperand">The <see cref="Sitecore"/> left operand that will be wrapped.</param>
        /// <param name="p_RightOperand">The <see cref="Sitecore"/> right operand that will be wrapped.</param>
        /// <param name="p_ConditionFactory">The factory that will create the wrapped conditions (for nested conditions)</param>
        public OrConditionWrapper(RuleCondition<T> p_LeftOperand, RuleCondition<T> p_RightOperand, IAldevelConditionFactory<T> p_ConditionFactory)
            : this(new OrCondition<T>(p_LeftOperand, p_RightOperand), p_ConditionFactory)
        {
        }

        /// <summary>
        /// Get the filter or constraint expression corresponding to the condition.
        /// </summary>
        /// <param name="p_Context">The linq expression context.</param>
        /// <returns></returns>
        public override Expression GetQueryExpression(ConditionContext p_Context)
        {
            // Get the filter expressions for item inside
            Expression leftExpression = LeftOperand.GetQueryExpression(p_Context);
            // The left expression is built first, so an exception from the left operand surfaces
            // before the right one is touched. OrElse short-circuits and needs both sides to be
            // boolean-typed. An always-false side, as from NotSupportedConditionWrapper, leaves
            // the result to the other side.
            Expression rightExpression = RightOperand.GetQueryExpression(p_Context);

            // Create the filter expression (fltrA || fltrB)
            return Expression.OrElse(leftExpression, rightExpression);
        }

        /// <summary>
        /// Validate the condition.
        /// </summary>
        /// <param name="p_Report">Class containing the report of validation errors.</param>
        /// <returns></returns>
        public override void ValidateCondition(ErrorReport p_Report)
        {
            // Both sides write into the same report, left first. Errors from both operands
            // accumulate instead of stopping at the first one.
            LeftOperand.ValidateCondition(p_Report);
            RightOperand.ValidateCondition(p_Report);
        }
    }
}
