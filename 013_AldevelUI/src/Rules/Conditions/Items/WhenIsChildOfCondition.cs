using System;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Sitecore.Data;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules.Conditions.Items
{
    /// <summary>
    /// Rule condition to test if an item is a child of another.
    /// </summary>
    /// <typeparam name="TContext"></typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class WhenIsChildOfCondition<TContext> : WhenCondition<TContext>, IAldevelCondition<TContext>
        where TContext : RuleContext
        
    {
        /// <summary>
        /// Get or sets the ID of the item to test its children.
        /// Any item must be the ancestor of that item to succeed the test.
        /// </summary>
        public ID ItemId { get; set; }

        /// <summary>
        /// Initialize a new instance of the <see cref="WhenIsChildOfCondition{TContext}"/> class.
        /// </summary>
        public WhenIsChildOfCondition()
        {
            // ID.Null keeps ItemId non-null, so the ToString call in GetQueryExpression does not
            // throw when no item was chosen.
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
            Precondition.NotNull(p_Context, ()=>p_Context);

            // The same string is compared with both the _path and _id fields.
            var itemIdValue = Expression.Constant(ItemId.ToString());
            // An item matches on _path when that field equals the ID string exactly.
            var path = Expression.Equal(SitecoreUtilities.GetFieldIndexerExpression(p_Context.ParameterExpression, "_path"), itemIdValue);
            // This excludes the item whose own _id equals ItemId, so the reference item never
            // matches itself.
            var itemId = Expression.Not(Expression.Equal(SitecoreUtilities.GetFieldIndexerExpression(p_Context.ParameterExpression, "_id"), itemIdValue));

            // AndAlso requires both tests, and the _id test is skipped when the _path test already
            // fails.
            return Expression.AndAlso(path, itemId);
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
            // Evaluated directly, this always succeeds. Filtering happens only through the query
            // expression, unlike SpecificItemCondition, which always returns false.
            return true;
        }
    }
}
