/*
 * Base class for wrappers that adapt one rule condition to IAldevelCondition, holding the
 * condition together with a query node builder and a localized string fetcher. Subclasses override
 * GetQueryNode and ValidateCondition; by default a wrapper yields a void node and reports nothing.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Core.Rules.QueryNodes;
using Aldevel.UI.Core.Rules.QueryNodes.Builders;
using Aldevel.UI.Core.ServiceLocator;
using Aldevel.UI.Core.Strings;
using Sitecore.Diagnostics;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Core.Rules
{
    public abstract class ConditionWrapper<T, TCondition> : IAldevelCondition<T> where T : RuleContext
                                                                                               where TCondition : RuleCondition<T>
    {
        public TCondition Condition { get; private set; }
        public IQueryNodeBuilder NodeBuilder { get; private set; }
        public ILocalizedStringFetcher LocalizedStringFetcher { get; private set; }

        /// <summary>
        /// Resolves both services from the static service locator, then runs the same null checks
        /// as the explicit constructor.
        /// </summary>
        protected ConditionWrapper(TCondition p_Condition) : this(StaticServiceRegistrer.GetService<IQueryNodeBuilder>(), StaticServiceRegistrer.GetService<ILocalizedStringFetcher>(), p_Condition)
        {
        }

        internal ConditionWrapper(IQueryNodeBuilder p_QueryNodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher, TCondition p_Condition)
        {
            Precondition.NotNull(p_QueryNodeBuilder, () => p_QueryNodeBuilder);
            Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
            Precondition.NotNull(p_Condition, () => p_Condition);

	        NodeBuilder = p_QueryNodeBuilder;
            LocalizedStringFetcher = p_LocalizedStringFetcher;
            Condition = p_Condition;
        }

        /// <summary>
        /// Default result when a subclass does not override this method; the context is ignored.
        /// </summary>
        public virtual IQueryNode GetQueryNode(ConditionContext p_Context)
        {
            return NodeBuilder.BuildVoidNode();
        }

        /// <summary>
        /// Returns the stored condition typed as the base RuleCondition&lt;T&gt;, for callers that
        /// only know the interface.
        /// </summary>
        public RuleCondition<T> GetWrappedCondition()
        {
            return Condition;
        }

        public virtual void ValidateCondition(Aldevel.UI.Core.ErrorReports.IErrorReport p_Report)
        {
        }
    }
}
