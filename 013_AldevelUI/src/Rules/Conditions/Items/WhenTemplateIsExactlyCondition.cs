using System;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Sitecore.Data;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules.Conditions.Items
{
    /// <summary>
    /// Rule condition to test if an item template match the one specify
    /// </summary>
    /// <typeparam name="TContext"></typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class WhenTemplateIsExactlyCondition<TContext> : WhenCondition<TContext>, IAldevelCondition<TContext>
        where TContext : RuleContext
    {
        /// <summary>
        /// Get or sets the ID of the template to match.
        /// The item template must be exactly that template to succeed the test.
        /// </summary>
        public ID TemplateId { get; set; }

        /// <summary>
        /// Initialize a new instance of the <see cref="WhenTemplateIsExactlyCondition{TContext}"/> class.
        /// </summary>
        public WhenTemplateIsExactlyCondition()
        {
            // ID.Null keeps TemplateId non-null, so ToShortID in GetQueryExpression does not throw
            // on an unset value.
            TemplateId = Sitecore.Data.ID.Null;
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

            // The _template field holds a single template per item, so this test is equality, not
            // containment.
            var template = SitecoreUtilities.GetFieldIndexerExpression(p_Context.ParameterExpression, "_template");
            // The constant is in ShortID text form, unlike the Guid "N" form that
            // WhenTemplateIsWrapper uses for AllTemplates.
            var templateShortIdValue = Expression.Constant(TemplateId.ToShortID().ToString());

            // This is exact string equality, so a match on an inherited template does not count.
            return Expression.Equal(template, templateShortIdValue);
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
            return this;
        }
        #endregion

        /// <summary>
        /// Return true when the template of the context item is the specified template.
        /// </summary>
        /// <param name="p_RuleContext"></param>
        /// <returns></returns>
        protected override bool Execute(TContext p_RuleContext)
        {
            // Unlike its sibling conditions, this one really checks the item when evaluated
            // directly. It requires an exact template ID match and reads p_RuleContext.Item.
            return p_RuleContext.Item.TemplateID == TemplateId;
        }
    }
}
