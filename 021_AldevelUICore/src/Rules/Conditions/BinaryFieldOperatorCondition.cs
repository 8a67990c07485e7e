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
    /// Contract for a field operator condition that covers two values
    /// </summary>
    /// <typeparam name="TContext">
    /// Type of item evaluated by the rule
    /// </typeparam>
    /// <typeparam name="TRealValue">
    /// Real value type
    /// </typeparam>
    /// <typeparam name="TValue">
    /// Condition value type
    /// </typeparam>
    public abstract class BinaryFieldOperatorCondition<TContext, TRealValue, TValue> : WhenCondition<TContext>, IAldevelCondition<TContext>
        where TContext : RuleContext
    {
        /// <summary>
        /// The localized string fetcher.
        /// </summary>
        private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;

        /// <summary>
        /// Gets the low.
        /// </summary>
        protected abstract TRealValue LowerBound { get; }

        /// <summary>
        /// Gets the high.
        /// </summary>
        protected abstract TRealValue UpperBound { get; }

        /// <summary>
        /// Gets the node builder.
        /// </summary>
        protected IQueryNodeBuilder NodeBuilder { get; private set; }

        /// <summary>
        /// Gets or sets the field name.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Gets or sets the first value.
        /// </summary>
        public TValue FirstValue { get; set; }

        /// <summary>
        /// Gets or sets the operator id.
        /// </summary>
        public string OperatorId { get; set; }

        /// <summary>
        /// Gets or sets the second value.
        /// </summary>
        public TValue SecondValue { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryFieldOperatorCondition{TContext,TRealValue,TValue}"/> class.
        /// </summary>
        protected BinaryFieldOperatorCondition()
            : this(StaticServiceRegistrer.GetService<ILocalizedStringFetcher>(), StaticServiceRegistrer.GetService<IQueryNodeBuilder>())
        {
        }

        /// <summary>
        /// The logger instance.
        /// </summary>
        private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryFieldOperatorCondition{TContext,TRealValue,TValue}"/> class.
        /// </summary>
        /// <param name="p_LocalizedStringFetcher">
        /// The localized string fetcher.
        /// </param>
        /// <param name="p_NodeBuilder">
        /// The node builder.
        /// </param>
        protected BinaryFieldOperatorCondition(ILocalizedStringFetcher p_LocalizedStringFetcher, IQueryNodeBuilder p_NodeBuilder)
        {
            Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
            Precondition.NotNull(p_NodeBuilder, () => p_NodeBuilder);

            this.m_LocalizedStringFetcher = p_LocalizedStringFetcher;
            this.NodeBuilder = p_NodeBuilder;
        }

        /// <summary>
        /// Gets the query node.
        /// </summary>
        /// <param name="p_Context">The query context.</param>
        /// <returns>The <see cref="IQueryNode"/>.</returns>
        public virtual IQueryNode GetQueryNode(ConditionContext p_Context)
        {
            IQueryNode expression;

            // Each operator ID becomes two field comparisons joined by AND. The lower-bound
            // comparison uses greater-than and the upper-bound one uses less-than, with "or equal"
            // where that end is included. These IDs must match the Execute switches in the derived
            // classes.
            switch (OperatorId)
            {
                case "{58B41C65-4BCA-4AA6-A641-5AE9D3426D07}":
                    expression = BuildBinaryNode(QueryNodeOperator.GreaterThan, QueryNodeOperator.LessThan);
                    break;
                case "{9B9DE64E-4E78-407D-8740-5BDCC2B6AC13}":
                    expression = BuildBinaryNode(QueryNodeOperator.GreaterThanOrEqual, QueryNodeOperator.LessThanOrEqual);
                    break;
                case "{45153D15-FBF7-4080-BCBE-388FACF3A561}":
                    expression = BuildBinaryNode(QueryNodeOperator.GreaterThanOrEqual, QueryNodeOperator.LessThan);
                    break;
                case "{B56976AB-A7AB-4CDC-939A-AD7C2446CBEA}":
                    expression = BuildBinaryNode(QueryNodeOperator.GreaterThan, QueryNodeOperator.LessThanOrEqual);
                    break;
                default:
                    // An unknown or null operator ID gives a void node and only a debug log entry.
                    // Unlike FieldOperatorCondition, nothing is validated first.
                    this.m_Logger.Debug(string.Format("Unknown operator ID \"{0}\". Returning void expression.", OperatorId));
                    expression = NodeBuilder.BuildVoidNode();
                    break;
            }

            return expression;
        }

        /// <summary>
        /// Gets the wrapped condition.
        /// </summary>
        /// <returns>The <see cref="RuleCondition{TContext}"/>.</returns>
        public RuleCondition<TContext> GetWrappedCondition()
        {
            // The condition wraps itself; the same instance serves as both the Aldevel condition
            // and the rule condition.
            return this;
        }

        /// <summary>
        /// Validates the condition.
        /// </summary>
        /// <param name="p_Report">
        /// The error report.
        /// </param>
        public void ValidateCondition(IErrorReport p_Report)
        {
            // Only FieldName and OperatorId are checked. FirstValue and SecondValue are not
            // validated, and a non-blank operator ID that matches no case still passes.
            Precondition.NotNull(p_Report, () => p_Report);

            // Whitespace-only counts as missing here. Both errors can be added to the same report.
            if (string.IsNullOrWhiteSpace(FieldName))
            {
                p_Report.AddError(this.m_LocalizedStringFetcher["You must enter a field name."]);
            }

            if (string.IsNullOrWhiteSpace(OperatorId))
            {
                p_Report.AddError(this.m_LocalizedStringFetcher["You must select an operator."]);
            }
        }

        /// <summary>
        /// Initializes the <see cref="LowerBound"/> and <see cref="UpperBound"/> properties.
        /// </summary>
        protected abstract void InitializeBounds();

        /// <summary>
        /// Builds the binary node.
        /// </summary>
        /// <param name="p_LowerBoundOperator">
        /// The lower bound operator.
        /// </param>
        /// <param name="p_UpperBoundOperator">
        /// The upper bound operator.
        /// </param>
        /// <returns>
        /// An <see cref="IQueryNode"/> instance.
        /// </returns>
        private IQueryNode BuildBinaryNode(QueryNodeOperator p_LowerBoundOperator, QueryNodeOperator p_UpperBoundOperator)
        {
            // LowerBound is read first, and that read runs InitializeBounds. FieldName is not
            // checked here, so a missing field name is only caught by BuildFieldNode's
            // precondition.
            IQueryNode lowerBound = NodeBuilder.BuildFieldNode(FieldName, p_LowerBoundOperator, LowerBound);
            IQueryNode upperBound = NodeBuilder.BuildFieldNode(FieldName, p_UpperBoundOperator, UpperBound);

            // Example: FirstValue 20 and SecondValue 5 with the half-open operator give "field >=
            // 5 AND field < 20".
            return NodeBuilder.BuildAndNode(lowerBound, upperBound);
        }
    }
}
