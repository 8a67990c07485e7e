using System;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules.Conditions.Wrappers
{
    /// <summary>
    /// Wraps a host condition on one item property: the subclass sets the property name and value
    /// and says how the property, the constant and the operator become expressions.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public abstract class ItemPropertyConditionWrapper<T, TValue> : ConditionWrapper<T>
        where T : RuleContext
    {
        protected ItemPropertyConditionWrapper(RuleCondition<T> p_Condition) : base(p_Condition)
        {
        }

        protected string PropertyName { get; set; }

        protected TValue Value { get; set; }

        public override Expression GetQueryExpression(ConditionContext p_Context)
        {
            Precondition.NotNull(p_Context, () => p_Context);

            return GetOperatorExpression(GetPropertyExpression(p_Context.ParameterExpression, PropertyName), GetConstantExpression(Value));
        }

        protected abstract Expression GetPropertyExpression(ParameterExpression p_Instance, string p_PropertyName);

        protected abstract Expression GetConstantExpression(TValue p_Value);

        protected abstract Expression GetOperatorExpression(Expression p_Field, Expression p_Constant);
    }
}
