using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Core.Rules
{
    /// <summary>
    /// The rule factory that creates <see cref="IAldevelCondition{TContext}"/>.
    /// </summary>
    /// <typeparam name="TContext">The type of the rule context.</typeparam>
    public interface IAldevelConditionFactory<TContext> where TContext : RuleContext
    {
        /// <summary>
        /// Creates an <see cref="IAldevelCondition{TContext}"/>.
        /// </summary>
        /// <param name="p_Condition">The condition.</param>
        /// <returns>The <see cref="IAldevelCondition{TContext}"/>.</returns>
        IAldevelCondition<TContext> GetCondition(RuleCondition<TContext> p_Condition);
    }
}
