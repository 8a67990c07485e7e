namespace Aldevel.UI.Core.Rules.Conditions
{
    using System.Reflection;

    using Aldevel.Framework.CNL;
    using Aldevel.Framework.Log;
    using Aldevel.UI.Core.ErrorReports;
    using Aldevel.UI.Core.Rules.QueryNodes;
    using Aldevel.UI.Core.Rules.QueryNodes.Builders;
    using Aldevel.UI.Core.ServiceLocator;
    using Aldevel.UI.Core.Strings;

    using Sitecore.Rules;
    using Sitecore.Rules.Conditions;

    /// <summary>
    /// Generic condition for rule conditions that relate to a field, an operator and a value
    /// </summary>
    /// <typeparam name="TContext">
    /// Type of item evaluated by the rule
    /// </typeparam>
    /// <typeparam name="TValue">
    /// Type of the condition's value
    /// </typeparam>
    public abstract class FieldOperatorCondition<TContext, TValue> : WhenCondition<TContext>, IAldevelCondition<TContext>
        where TContext : RuleContext
    {
        /// <summary>
        /// Gets the localized string fetcher.
        /// </summary>
        protected ILocalizedStringFetcher LocalizedStringFetcher { get; private set; }

        /// <summary>
        /// Gets the node builder.
        /// </summary>
        protected IQueryNodeBuilder NodeBuilder { get; private set; }

        /// <summary>
        /// Gets or sets the field name
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Gets or sets the operator id
        /// </summary>
        public string OperatorId { get; set; }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public TValue Value { get; set; }

        /// <summary>
        /// The logger instance.
        /// </summary>
        private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldOperatorCondition{TContext,TValue}"/> class. 
        /// </summary>
        /// <param name="p_QueryNodeBuilder">
        /// The query Node Builder.
        /// </param>
        /// <param name="p_LocalizedStringFetcher">
        /// The localized string fetcher.
        /// </param>
        protected FieldOperatorCondition(IQueryNodeBuilder p_QueryNodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher)
        {
            Precondition.NotNull(p_QueryNodeBuilder, () => p_QueryNodeBuilder);
            Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);

            NodeBuilder = p_QueryNodeBuilder;
            LocalizedStringFetcher = p_LocalizedStringFetcher;
        }

        /// <summary>
        /// Gets the wrapped condition.
        /// </summary>
        /// <returns>The <see cref="RuleCondition{TContext}"/></returns>
        public RuleCondition<TContext> GetWrappedCondition()
        {
            return this;
        }
        
        /// <summary>
        /// Validates the condition.
        /// </summary>
        /// <param name="p_Report">
        /// The report.
        /// </param>
        public void ValidateCondition(IErrorReport p_Report)
        {
            Precondition.NotNull(p_Report, () => p_Report);

            // This uses IsNullOrEmpty, so a whitespace-only name passes here, unlike the range
            // conditions, which use IsNullOrWhiteSpace.
            if (string.IsNullOrEmpty(FieldName))
            {
                p_Report.AddError(LocalizedStringFetcher["The rule condition field name is invalid."]);
            }

            // The operator goes through the overridable GetQueryNodeOperator. Each validation of
            // an unknown ID therefore also writes a warning to the log.
            if (GetQueryNodeOperator() == QueryNodeOperator.Unknown)
            {
                p_Report.AddError(LocalizedStringFetcher["The rule condition operator is invalid."]);    
            }

            // A null value counts as missing. Value types such as int are never null, so a
            // condition with an int Value of 0 passes this check.
            if (Value == null)
            {
                p_Report.AddError(LocalizedStringFetcher["The rule condition value is invalid."]);
            }

            // The hook runs after the built-in checks and adds to the same report. Errors it adds
            // also make GetQueryNode return a void node.
            OnValidateCondition(p_Report);
        }

        /// <summary>
        /// Gets the query node.
        /// </summary>
        /// <param name="p_Context">The query context.</param>
        /// <returns>The <see cref="IQueryNode"/>.</returns>
        public virtual IQueryNode GetQueryNode(ConditionContext p_Context)
        {
            Precondition.NotNull(p_Context, () => p_Context);

            // The condition starts as a void node and is replaced only when validation reports no
            // errors. The error messages themselves are discarded here.
            IQueryNode result = NodeBuilder.BuildVoidNode();
            if (IsConditionValid())
            {
                // The field name, operator and value come from overridable hooks. A subclass can
                // change what is queried, while ValidateCondition still checks FieldName and Value
                // directly.
                result = NodeBuilder.BuildFieldNode(GetQueryNodeFieldName(), GetQueryNodeOperator(), GetQueryNodeValue());
            }
            
            return result;
        }
        
        /// <summary>
        /// Gets the query node field name.
        /// </summary>
        /// <returns>
        /// The query node field name
        /// </returns>
        protected virtual string GetQueryNodeFieldName()
        {
            return FieldName;
        }

        /// <summary>
        /// Gets the query node operator.
        /// </summary>
        /// <returns>The <see cref="QueryNodeOperator"/>.</returns>
        protected virtual QueryNodeOperator GetQueryNodeOperator()
        {
            // A null operator ID falls through to the warning and to Unknown.
            if (this.OperatorId != null)
            {
                switch (this.OperatorId)
                {
                    case "{066602E2-ED1D-44C2-A698-7ED27FD3A2CC}":
                        return QueryNodeOperator.ExactMatch;
                    case "{B88CD556-082E-4385-BB76-E4D1B565F290}":
                        return QueryNodeOperator.GreaterThan;
                    case "{814EF7D0-1639-44FD-AEEF-735B5AC14425}":
                        return QueryNodeOperator.GreaterThanOrEqual;
                    case "{E362A3A4-E230-4A40-A7C4-FC42767E908F}":
                        return QueryNodeOperator.LessThan;
                    case "{2E1FC840-5919-4C66-8182-A33A1039EDBF}":
                        return QueryNodeOperator.LessThanOrEqual;
                    case "{3627ED99-F454-4B83-841A-A0194F0FB8B4}":
                        return QueryNodeOperator.NotEqual;
                }
            }

            // This is reached for a null ID and for any ID not listed above. ValidateCondition
            // treats Unknown as an invalid operator.
            this.m_Logger.Warn("Unknown operator ID \"{0}\". Returning true expression.", this.OperatorId);
            return QueryNodeOperator.Unknown;
        }

        /// <summary>
        /// Gets the value of the query node
        /// </summary>
        /// <returns>
        /// The value of the query node
        /// </returns>
        protected virtual object GetQueryNodeValue()
        {
            return Value;
        }

        /// <summary>
        /// Gets a value indicating whether the condition is valid or not.
        /// </summary>
        /// <returns>
        /// True if the condition is valid, false otherwise
        /// </returns>
        protected bool IsConditionValid()
        {
            // A fresh report is built on every call. Each call reruns all checks, including
            // OnValidateCondition and the operator lookup.
            ErrorReport errorReport = new ErrorReport();
            ValidateCondition(errorReport);

            return !errorReport.HasErrors;
        }

        /// <summary>
        /// Called when condition validation is requested.
        /// </summary>
        /// <param name="p_ErrorReport">
        /// The error report.
        /// </param>
        protected virtual void OnValidateCondition(IErrorReport p_ErrorReport)
        {
        }
    }
}
