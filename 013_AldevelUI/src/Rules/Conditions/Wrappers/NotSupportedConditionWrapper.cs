using System;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules.Conditions.Wrappers
{    
    /// <summary>
    /// Class that always failed. Used in the case when their is an unsupported condition in the rule.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class NotSupportedConditionWrapper<T> : ConditionWrapper<T>
        where T : RuleContext
    {
        /// <summary>
        /// Holds the lookup for the error text that ValidateCondition reports. It is assigned once,
        /// in the constructor.
        /// </summary>
        private readonly ILocalizedStringFetcher m_Labels;

        /// <summary>
        /// Initialize a new instance of the <see cref="NotSupportedConditionWrapper{T}"/> class.        
        /// </summary>
        /// <param name="p_Condition">The <see cref="Sitecore"/> condition that will be wrapped.</param>
        public NotSupportedConditionWrapper(RuleCondition<T> p_Condition) : this(p_Condition, LocalizedStringFetcherFactory.GetDefault())
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="NotSupportedConditionWrapper{T}"/> class.     
        /// </summary>
        /// <param name="p_Condition">The <see cref="Sitecore"/> condition that will be wrapped.</param>
        /// <param name="p_LocalizedStringFetcher">The dictionary that will be use to fetch the labels being display to the user in case of errors.</param>
        public NotSupportedConditionWrapper(RuleCondition<T> p_Condition, ILocalizedStringFetcher p_LocalizedStringFetcher) : base(p_Condition)
        {
            // Both arguments are required. A null argument fails here, before any label lookup can
            // happen.
            Precondition.NotNull(p_Condition, () => p_Condition);
            Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);

            m_Labels = p_LocalizedStringFetcher;
        }

        /// <summary>
        /// Get the filter or constraint expression corresponding to the condition.
        /// </summary>
        /// <param name="p_Context">The linq expression context.</param>
        /// <returns></returns>
        public override Expression GetQueryExpression(ConditionContext p_Context)
        {
            // A constant false means the condition matches no item. Inside an OrConditionWrapper
            // the other branch decides the result. Under a NotConditionWrapper it negates to true.
            return Expression.Constant(false);
        }

        /// <summary>
        /// Validate the condition.
        /// </summary>
        /// <param name="p_Report">Class containing the report of validation errors.</param>
        /// <returns></returns>
        public override void ValidateCondition(ErrorReport p_Report)
        {
            Precondition.NotNull(p_Report, () => p_Report);

            // The error is added every time, whatever the wrapped condition holds. The English
            // text serves as the lookup key passed to the fetcher.
            p_Report.AddError(m_Labels["The rule condition is not supported"]);
        }
    }
}
