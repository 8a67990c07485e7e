using System;
using System.Linq.Expressions;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.LinqBase;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules.Conditions.Wrappers.Items
{
    /// <summary>
    /// Class that wrap the <see cref="WhenIsDescendantOrSelf{T}"/>.
    /// </summary>
    /// <typeparam name="T">Type of <see cref="RuleContext"/></typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public partial class WhenIsDescendantOrSelfWrapper<T> : ConditionWrapper<T>
        where T : RuleContext
    {
        private readonly ILogger m_Logger;
        private readonly WhenIsDescendantOrSelf<T> m_Condition;

        /// <summary>
        /// Initialize a new instance of the <see cref="WhenIsDescendantOrSelfWrapper{T}"/> class.
        /// </summary>
        /// <param name="p_Condition">The <see cref="Sitecore"/> condition that will be wrapped.</param>
        public WhenIsDescendantOrSelfWrapper(WhenIsDescendantOrSelf<T> p_Condition) : base(p_Condition)
        {
            m_Logger = AldevelLogManager.GetLogger(typeof(WhenIsDescendantOrSelfWrapper<T>));
            m_Condition = p_Condition;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="WhenIsDescendantOrSelfWrapper{T}"/> class.        
        /// </summary>
        /// <param name="p_Condition">The <see cref="Sitecore"/> condition that will be wrapped.</param>
        /// <param name="p_SitecoreContext">Object containing all facade to Sitecore API.</param>
        [Obsolete("Use the constructor with one \"WhenIsDescendantOrSelf<T>\" parameter instead.")]
        public WhenIsDescendantOrSelfWrapper(WhenIsDescendantOrSelf<T> p_Condition, ISitecoreContext p_SitecoreContext) : this(p_Condition)
        {
        }

        /// <summary>
        /// Get the filter or constraint expression corresponding to the condition.
        /// </summary>
        /// <param name="p_Context">The linq expression context.</param>
        /// <returns></returns>
        public override Expression GetQueryExpression(ConditionContext p_Context)
        {
            m_Logger.TraceEntering("GetQueryExpression");
            Precondition.NotNull(p_Context, () => p_Context);

            var itemShortIdValue = Expression.Constant(m_Condition.ItemId.ToShortID().ToString());
            // The comparison runs against the indexed _path field, not the item's own ID.
            var path = SitecoreUtilities.GetFieldIndexerExpression(p_Context.ParameterExpression, "_path");

            // An item matches when its _path value exactly matches that ShortID text, checked
            // through ExactMatch, which is resolved by name at run time.
            var result = Expression.Call(typeof(AldevelQueryableExtensions), "ExactMatch", null, path, itemShortIdValue);

            // If an exception is thrown above, the exiting trace is skipped.
            m_Logger.TraceExiting("GetQueryExpression");
            return result;
        }
    }
}
