/*
 * Extends ConditionWrapper with a required condition factory kept for subclasses. The base
 * constructor checks the builder, fetcher and condition, and this constructor checks the factory.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Core.Rules.QueryNodes.Builders;
using Aldevel.UI.Core.Strings;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Core.Rules
{
    public abstract class GroupedConditionWrapper<T, TCondition> : ConditionWrapper<T, TCondition>
      where T : RuleContext
      where TCondition : RuleCondition<T>
    {
        /// <summary>
        /// Protected, so only subclasses can reach the factory; it is set once in the constructor
        /// and never null.
        /// </summary>
        protected IAldevelConditionFactory<T> ConditionFactory { get; private set; }

        protected GroupedConditionWrapper(TCondition p_Condition, IAldevelConditionFactory<T> p_ConditionFactory, IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher) : base(p_NodeBuilder, p_LocalizedStringFetcher, p_Condition)
        {
            Precondition.NotNull(p_ConditionFactory, () => p_ConditionFactory);

            ConditionFactory = p_ConditionFactory;
        }
    }
}
