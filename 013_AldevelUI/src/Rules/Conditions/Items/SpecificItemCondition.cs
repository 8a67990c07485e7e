using System;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.UI.Rules.Conditions.Licensing;
using Sitecore.Data;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules.Conditions.Items
{
    /// <summary>
    /// Add <see cref="IAldevelCondition{T}"/> interface to <see cref="WhenCondition{T}"/>.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class SpecificItemCondition<T> : WhenCondition<T>, IAldevelCondition<T>
        where T : RuleContext
    {
        /// <summary>
        /// Supplies the validation message. It is never null after construction.
        /// </summary>
        private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;

        /// <summary>
        /// Get or sets the Id of the specified item.
        /// </summary>
        public ID ItemId { get; set; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SpecificItemCondition() : this(new SitecoreLocalizedStringFetcher())
        {            
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the logger is ready by then.
        /// </summary>
        private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
      

        /// <summary>
        /// Constructor.
        /// </summary>
        public SpecificItemCondition(ILocalizedStringFetcher p_LocalizedStringFetcher)
        {
            Precondition.NotNull(p_LocalizedStringFetcher, ()=>p_LocalizedStringFetcher);
            
            m_LocalizedStringFetcher = p_LocalizedStringFetcher;
        }

        /// <summary>
        /// Always return false. It will only return true when the linq expression is use with a linq
        /// query.
        /// </summary>
        /// <param name="p_RuleContext">The rule context</param>
        /// <returns>False - It will only return true when the linq expression is use with a linq query</returns>
        protected override bool Execute(T p_RuleContext)
        {
            // Evaluated directly, this condition never matches. A match comes only from the
            // expression built by GetQueryExpression.
            return false;
        }   

        #region IAldevelCondition

        /// <summary>
        /// Get a linq expression representing the condition
        /// </summary>
        /// <param name="p_Context"> </param>
        /// <returns></returns>
        public Expression GetQueryExpression(ConditionContext p_Context)
        {
            m_Logger.TraceEntering("GetQueryExpression");            
            Precondition.NotNull(p_Context, ()=>p_Context);
            // The parameter expression is required too, because the field indexer is built on it.
            Precondition.NotNull(p_Context.ParameterExpression, "p_Context.ParameterExpression");

            var itemId = SitecoreUtilities.GetFieldIndexerExpression(p_Context.ParameterExpression, "_id");
            // ItemId.ToString() is compared exactly as it is. A null ItemId throws here, and
            // ValidateCondition is the place that reports it.
            var itemIdValue = Expression.Constant(ItemId.ToString());
            
            m_Logger.TraceExiting("GetQueryExpression");
            // This is exact string equality on the indexed _id field.
            return Expression.Equal(itemId, itemIdValue);
        }

        /// <summary>
        /// Validate the condition.
        /// </summary>
        /// <param name="p_Report">Class containing the report of validation errors.</param>
        /// <returns></returns>
        public void ValidateCondition(ErrorReport p_Report)
        {
            m_Logger.TraceEntering("ValidateCondition");                            
            Precondition.NotNull(p_Report, ()=>p_Report);

            // Only null is reported. A non-null ID such as ID.Null passes this check.
            if (ItemId == null)
            {
                p_Report.AddError(m_LocalizedStringFetcher["You must enter a comparison value."]);
            }

            m_Logger.TraceExiting("ValidateCondition");
        }

        /// <summary>
        /// Returns the wrapped condition so that it can be updated for V5
        /// </summary>
        /// <returns></returns>
        public RuleCondition<T> GetWrappedCondition()
        {
            // The instance is both the Sitecore condition and the Aldevel condition, so it returns
            // itself.
            return this;
        }
        #endregion
    }    
}
