/*
 * Compares an integer field with the rule's value. The base class turns the operator and the value
 * into a query node, and Execute tests one item in memory with the same operator. Services come
 * from the static registry unless they are passed to the internal constructor.
 */
namespace Aldevel.UI.Core.Rules.Conditions
{
    using Aldevel.UI.Core.Rules.QueryNodes;
    using Aldevel.UI.Core.Rules.QueryNodes.Builders;
    using Aldevel.UI.Core.ServiceLocator;
    using Aldevel.UI.Core.Strings;
    using Sitecore.Rules;

    /// <summary>
    /// Compares a numerical field with a value.
    /// </summary>
    public class NumericalFieldCondition<T> : FieldOperatorCondition<T, int> where T : RuleContext
    {
        public NumericalFieldCondition()
            : this(StaticServiceRegistrer.GetService<IQueryNodeBuilder>(), StaticServiceRegistrer.GetService<ILocalizedStringFetcher>())
        {
        }

        internal NumericalFieldCondition(IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher)
            : base(p_NodeBuilder, p_LocalizedStringFetcher)
        {
        }

        protected override bool Execute(T p_RuleContext)
        {
            int fieldValue;
            // A field that is empty, missing or not an integer is read as 0, so less than 5, for
            // example, matches it.
            int.TryParse(p_RuleContext.Item[FieldName], out fieldValue);
            return GetResultAccordingToFieldValue(fieldValue);
        }

        protected bool GetResultAccordingToFieldValue(int p_FieldValue)
        {
            switch (GetQueryNodeOperator())
            {
                case QueryNodeOperator.ExactMatch: return p_FieldValue == Value;
                case QueryNodeOperator.NotEqual: return p_FieldValue != Value;
                case QueryNodeOperator.GreaterThan: return p_FieldValue > Value;
                case QueryNodeOperator.GreaterThanOrEqual: return p_FieldValue >= Value;
                case QueryNodeOperator.LessThan: return p_FieldValue < Value;
                case QueryNodeOperator.LessThanOrEqual: return p_FieldValue <= Value;
                // Any other operator never matches an item.
                default: return false;
            }
        }
    }
}
