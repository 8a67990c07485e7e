using System;
using System.Linq.Expressions;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules.Conditions.Wrappers
{
    /// <summary>
    /// Class that wrap the <see cref="NotCondition{T}"/>.
    /// </summary>
    /// <typeparam name="T">Type of <see cref="RuleContext"/></typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class NotConditionWrapper<T> : GroupedConditionWrapper<T>
        where T : RuleContext
    {
        /// <summary>
        /// Get the operand condition from the <see cref="Sitecore"/>'s <see cref="Condition"/>
        /// and return it in a wrapped condition
        /// </summary>
        private IAldevelCondition<T> Operand
        {
            get
            {
                // The cast holds because both constructors only accept a NotCondition<T>. Every
                // read of Operand calls the factory again, so GetQueryExpression and
                // ValidateCondition each get their own wrapped operand.
                var negativeAction = (NotCondition<T>)Condition;
                return ConditionFactory.GetCondition(negativeAction.Operand);
            }
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="NotConditionWrapper{T}"/> class.        
        /// </summary>
        /// <param name="p_Condition">The <see cref="Sitecore"/> condition that will be wrapped.</param>
        public NotConditionWrapper(NotCondition<T> p_Condition) : this(p_Condition, new AldevelConditionFactory<T>()) { }

        
        /// <summary>
        /// Initialize a new instance of the <see cref="NotConditionWrapper{T}"/> class.      
        /// </summary>
        /// <param name="p_Condition">The <see cref="Sitecore"/> condition that will be wrapped.</param>
        /// <param name="p_ConditionFactory">The factory that will create the wrapped conditions (for nested conditions)</param>
        public NotConditionWrapper(NotCondition<T> p_Condition, IAldevelConditionFactory<T> p_ConditionFactory) : base(p_Condition, p_ConditionFactory)
        {
        }

        /// <summary>
        /// Get the filter or constraint expression corresponding to the condition.
        /// </summary>
        /// <param name="p_Context">The linq expression context.</param>
        /// <returns></returns>
        public override Expression GetQueryExpression(ConditionContext p_Context)
        {
            // Expression.Not is a logical negation only when the operand expression is
            // boolean-typed. On an integral type it becomes a bitwise complement.
            return Expression.Not(Operand.GetQueryExpression(p_Context));
        }

        /// <summary>
        /// Validate the condition.
        /// </summary>
        /// <param name="p_Report">Class containing the report of validation errors.</param>
        /// <returns></returns>
        public override void ValidateCondition(ErrorReport p_Report)
        {
            // The negation adds no validation rule of its own, so any errors come from the operand
            // alone.
            Operand.ValidateCondition(p_Report);
        }
    }
}
