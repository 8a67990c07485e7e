/*
 * Compares a date field with a date in two ways. The base class builds a query node from the
 * parsed date that GetQueryNodeValue returns, and Execute tests one item in memory. The
 * parameterless constructor takes its services from the static registry, while the internal
 * constructor takes them from its caller.
 */
namespace Aldevel.UI.Core.Rules.Conditions
{
    using System;
    using Aldevel.Framework.Utils;
    using Aldevel.UI.Core.Rules.QueryNodes;
    using Aldevel.UI.Core.Rules.QueryNodes.Builders;
    using Aldevel.UI.Core.ServiceLocator;
    using Aldevel.UI.Core.Strings;
    using Sitecore.Rules;

    /// <summary>
    /// Compares a date field with a date.
    /// </summary>
    public class DateFieldCondition<T> : FieldOperatorCondition<T, string> where T : RuleContext
    {
        public DateFieldCondition()
            : this(StaticServiceRegistrer.GetService<IQueryNodeBuilder>(), StaticServiceRegistrer.GetService<ILocalizedStringFetcher>())
        {
        }

        internal DateFieldCondition(IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher)
            : base(p_NodeBuilder, p_LocalizedStringFetcher)
        {
        }

        protected override object GetQueryNodeValue()
        {
            // The stored text is parsed, so the node carries a DateTime rather than a string.
            return DateUtilExtensions.ParseDate(Value);
        }

        protected override bool Execute(T p_RuleContext)
        {
            // The sign from DateTime.Compare is mapped onto the node operator, and any operator
            // without a case here never matches.
            int comparison = DateTime.Compare(DateUtilExtensions.ParseDate(p_RuleContext.Item[FieldName]), DateUtilExtensions.ParseDate(Value));
            switch (GetQueryNodeOperator())
            {
                case QueryNodeOperator.ExactMatch: return comparison == 0;
                case QueryNodeOperator.NotEqual: return comparison != 0;
                case QueryNodeOperator.GreaterThan: return comparison > 0;
                case QueryNodeOperator.GreaterThanOrEqual: return comparison >= 0;
                case QueryNodeOperator.LessThan: return comparison < 0;
                case QueryNodeOperator.LessThanOrEqual: return comparison <= 0;
                default: return false;
            }
        }
    }
}
