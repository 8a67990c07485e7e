using System;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Sitecore.Data;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules.Conditions.Items
{
    /// <summary>
    /// Rule condition to test if an item is a direct child of another.
    /// (Not testing the grandson's)
    /// </summary>
    /// <typeparam name="TContext"></typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class WhenIsFirstLevelChildOfCondition<TContext> : WhenCondition<TContext>, IAldevelCondition<TContext>
        where TContext : RuleContext
    {
        /// <summary>
        /// Get or sets the ID of the item to test its children.
        /// Any item must be the parent of that item to succeed the test.
        /// </summary>
        public ID ItemId { get; set; }

        /// <summary>
        /// Initialize a new instance of the <see cref="WhenIsFirstLevelChildOfCondition{TContext}"/> class.
        /// </summary>
        public WhenIsFirstLevelChildOfCondition()
        {
            // ID.Null keeps ItemId non-null, so the ToString call below does not throw when no
            // item was chosen.
            ItemId = Sitecore.Data.ID.Null;
        }

        #region IAldevelCondition

        /// <summary>
        /// Get a linq expression representing the condition
        /// </summary>
        /// <param name="p_Context"> </param>
        /// <returns></returns>
        public Expression GetQueryExpression(ConditionContext p_Context)
        {
            Precondition.NotNull(p_Context, () => p_Context);

            var itemIdValue = Expression.Constant(ItemId.ToString());
            // Only _parent is compared, so only direct children match and deeper descendants do
            // not.
            return Expression.Equal(SitecoreUtilities.GetFieldIndexerExpression(p_Context.ParameterExpression, "_parent"), itemIdValue);
        }

        /// <summary>
        /// Validate the condition.
        /// </summary>
        /// <param name="p_Report">Class containing the report of validation errors.</param>
        /// <returns></returns>
        public void ValidateCondition(ErrorReport p_Report)
        {
        }

        /// <summary>
        /// Returns the wrapped condition so that it can be updated for V5
        /// </summary>
        /// <returns></returns>
        public RuleCondition<TContext> GetWrappedCondition()
        {
            // The instance is both the Sitecore condition and the Aldevel condition, so it returns
            // itself.
            return this;
        }
        #endregion

        /// <summary>
        /// By default always return true. Linq expression will be used.
        /// </summary>
        /// <param name="p_RuleContext"></param>
        /// <returns></returns>
        protected override bool Execute(TContext p_RuleContext)
        {
            // Evaluated directly, this always succeeds, and the query expression does the
            // filtering.
            return true;
        }
    }
}
