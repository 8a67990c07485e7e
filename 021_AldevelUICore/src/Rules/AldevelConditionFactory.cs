/*
 * Turns rule conditions into IAldevelCondition objects. A condition that already implements the
 * interface passes through unchanged, each recognised condition type gets a matching wrapper, and
 * anything else gets a not-supported wrapper. The query node builder and localized string fetcher
 * held by the factory go to every wrapper it creates, so all wrappers from one factory share them.
 * The And, Or and Not wrappers also receive the factory itself, which GroupedConditionWrapper
 * keeps as ConditionFactory.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Core.Rules.Conditions.Wrappers;
using Aldevel.UI.Core.Rules.Conditions.Wrappers.Items;
using Aldevel.UI.Core.Rules.QueryNodes.Builders;
using Aldevel.UI.Core.ServiceLocator;
using Aldevel.UI.Core.Strings;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;
using Sitecore.Rules.Conditions.FieldConditions;
using Sitecore.Rules.Conditions.ItemConditions;

namespace Aldevel.UI.Core.Rules
{
    public class AldevelConditionFactory<TContext> : IAldevelConditionFactory<TContext> where TContext : RuleContext
    {
        private readonly IQueryNodeBuilder m_NodeBuilder;
        private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;

        /// <summary>
        /// Resolves both dependencies from the static service locator; the first such call in the
        /// process triggers the lazy dependency registration.
        /// </summary>
        public AldevelConditionFactory() : this(StaticServiceRegistrer.GetService<IQueryNodeBuilder>(), StaticServiceRegistrer.GetService<ILocalizedStringFetcher>())
        {
        }

        /// <summary>
        /// Takes its dependencies explicitly and checks both for null before storing them, so the
        /// two fields are never null afterwards.
        /// </summary>
        internal AldevelConditionFactory(IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher)
        {
            Precondition.NotNull(p_NodeBuilder, () => p_NodeBuilder);
            Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);

            m_NodeBuilder = p_NodeBuilder;
            m_LocalizedStringFetcher = p_LocalizedStringFetcher;
        }

        /// <summary>
        /// Conditions that already implement the Aldevel interface are returned as is. Known rule
        /// conditions are wrapped. Anything else gets a not-supported wrapper, so the result is
        /// never null.
        /// </summary>
        public IAldevelCondition<TContext> GetCondition(RuleCondition<TContext> p_Condition)
        {
            // Precondition :
            Precondition.NotNull(p_Condition, () => p_Condition);

            return ConvertCondition(p_Condition);
        }

        /// <summary>
        /// The checks run top to bottom using 'is', which also matches subclasses. A condition that
        /// derives from more than one listed type gets the wrapper of the first branch it passes,
        /// so reordering the branches changes which wrapper it receives.
        /// </summary>
        private IAldevelCondition<TContext> ConvertCondition(RuleCondition<TContext> p_Condition)
        {
            // A condition type that implements IAldevelCondition itself is returned without a
            // wrapper, even if it also derives from one of the types below.
            var convertedCondition = p_Condition as IAldevelCondition<TContext>;

            if (convertedCondition == null)
            {
                if (p_Condition is WhenField<TContext>)
                {
                    convertedCondition = new WhenFieldWrapper<TContext>(m_NodeBuilder, m_LocalizedStringFetcher, (WhenField<TContext>)p_Condition);
                }
                else if(p_Condition is AndCondition<TContext>)
                {
                    // Grouped wrappers take the condition first, then this factory, then the
                    // shared dependencies. Leaf wrappers take the dependencies first and the
                    // condition last.
                    convertedCondition = new AndConditionWrapper<TContext>((AndCondition<TContext>)p_Condition, this, m_NodeBuilder, m_LocalizedStringFetcher);
                }
                else if (p_Condition is OrCondition<TContext>)
                {
                    convertedCondition = new OrConditionWrapper<TContext>((OrCondition<TContext>)p_Condition, this, m_NodeBuilder, m_LocalizedStringFetcher);
                }
                else if (p_Condition is NotCondition<TContext>)
                {
                    convertedCondition = new NotConditionWrapper<TContext>((NotCondition<TContext>)p_Condition, this, m_NodeBuilder, m_LocalizedStringFetcher);
                }
                else if (p_Condition is WhenTemplateIs<TContext>)
                {
                    convertedCondition = new WhenTemplateIsWrapper<TContext>(m_NodeBuilder, m_LocalizedStringFetcher, (WhenTemplateIs<TContext>)p_Condition);
                }
                else if (p_Condition is ItemIdCondition<TContext>)
                {
                    convertedCondition = new ItemIdConditionWrapper<TContext>(m_NodeBuilder, m_LocalizedStringFetcher, (ItemIdCondition<TContext>)p_Condition);
                }
                else if (p_Condition is LayoutCondition<TContext>)
                {
                    convertedCondition = new LayoutConditionWrapper<TContext>(m_NodeBuilder, m_LocalizedStringFetcher, (LayoutCondition<TContext>)p_Condition);
                }
                else if (p_Condition is WhenIsDescendantOrSelf<TContext>)
                {
                    convertedCondition = new WhenIsDescendantOrSelfWrapper<TContext>(m_NodeBuilder, m_LocalizedStringFetcher, (WhenIsDescendantOrSelf<TContext>)p_Condition);
                }
                else
                {
                    // Fallback for every other condition type, so ConvertCondition never returns
                    // null.
                    convertedCondition = new NotSupportedConditionWrapper<TContext>(m_NodeBuilder, m_LocalizedStringFetcher, p_Condition);
                }
            }
            return convertedCondition;
        }
    }
}
