using System;
using System.Linq.Expressions;
using Aldevel.SearchProvider.LinqBase;
using Sitecore.Data;
using Sitecore.Rules;
using Sitecore.Rules.Conditions.ItemConditions;

namespace Aldevel.UI.Rules.Conditions.Wrappers.Items
{
    /// <summary>
    /// Class that wrap the <see cref="WhenTemplateIs{T}"/>.
    /// </summary>
    /// <typeparam name="T">Type of <see cref="RuleContext"/></typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class WhenTemplateIsWrapper<T> : ItemPropertyConditionWrapper<T, ID>
        where T : RuleContext
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="WhenTemplateIsWrapper{T}"/> class.        
        /// </summary>
        /// <param name="p_Condition">The <see cref="Sitecore"/> condition that will be wrapped.</param>
        public WhenTemplateIsWrapper(WhenTemplateIs<T> p_Condition) : base(p_Condition)
        {
            // "AllTemplates" goes through the field indexer, so it must match the field name in
            // the index. The value is the template ID chosen in the rule.
            PropertyName = "AllTemplates";
            Value = p_Condition.TemplateId;
        }

        /// <summary>
        /// Get the expression of the field that will be check if it contains the constant.
        /// </summary>
        /// <param name="p_Instance">The parameter expression</param>
        /// <param name="p_PropertyName"></param>
        /// <returns></returns>
        protected override Expression GetPropertyExpression(ParameterExpression p_Instance, string p_PropertyName)
        {
            return SitecoreUtilities.GetFieldIndexerExpression(p_Instance, p_PropertyName);
        }

        /// <summary>
        /// Get the expression of the constant
        /// </summary>
        /// <param name="p_Value"></param>
        /// <returns></returns>
        protected override Expression GetConstantExpression(ID p_Value)
        {
            // Format "N" gives 32 lowercase hex digits with no braces or dashes. For example,
            // {0A1B2C3D-4E5F-0000-0000-00000000AB12} becomes "0a1b2c3d4e5f0000000000000000ab12".
            return Expression.Constant(p_Value.Guid.ToString("N"));
        }

        /// <summary>
        /// Get the expression of the operator
        /// </summary>
        /// <param name="p_Field"></param>
        /// <param name="p_Constant"></param>
        /// <returns></returns>
        protected override Expression GetOperatorExpression(Expression p_Field, Expression p_Constant)
        {
            // The test is keyword containment, not equality, so the field may hold other values
            // besides this template ID. ContainsKeyword is resolved by name when the expression is
            // built.
            return Expression.Call(typeof(AldevelQueryableExtensions), "ContainsKeyword", null, p_Field, p_Constant);
        }
    }
}
