using System;
using System.Linq.Expressions;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.LinqBase;
using Sitecore.Rules;
using Sitecore.Rules.Conditions.ItemConditions;

namespace Aldevel.UI.Rules.Conditions.Wrappers.Items
{
    /// <summary>
    /// Class that wrap the <see cref="LayoutCondition{T}"/>.
    /// </summary>
    /// <typeparam name="T">Type of <see cref="RuleContext"/></typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class LayoutConditionWrapper<T> : ConditionWrapper<T>
        where T : RuleContext
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="LayoutConditionWrapper{T}"/> class.        
        /// </summary>
        /// <param name="p_Condition">The <see cref="Sitecore"/> condition that will be wrapped.</param>
        public LayoutConditionWrapper(LayoutCondition<T> p_Condition) : base(p_Condition)
        {
        }

        /// <summary>
        /// Get the filter or constraint expression corresponding to the condition.
        /// </summary>
        /// <param name="p_Context">The linq expression context.</param>
        /// <returns></returns>
        public override Expression GetQueryExpression(ConditionContext p_Context)
        {
            // The context supplies the parameter expression, so it must not be null.
            Precondition.NotNull(p_Context, () => p_Context);

            // The metadata entry's OriginalFieldName is used as the index key.
            var hasLayout = SitecoreUtilities.GetFieldIndexerExpression(p_Context.ParameterExpression, MetadataNames.s_HasLayout.OriginalFieldName);
          
            // ExactMatch is resolved by name when this line runs. Renaming it, or changing its
            // parameter list, shows up only at that point, as an InvalidOperationException. Only
            // items whose has-layout value is exactly the string "1" match.
            return Expression.Call(typeof(AldevelQueryableExtensions), "ExactMatch", null, hasLayout, Expression.Constant("1"));
        }
    }
}
