namespace Aldevel.UI.Core.Rules.Conditions
{
    using System.Globalization;
    using System.Reflection;

    using Aldevel.Framework.Log;
    using Aldevel.UI.Core.ServiceLocator;

    /// <summary>
    /// Represents a condition for a binary numerical operation.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the item being processed by the rule.
    /// </typeparam>
    public class BinaryNumericalFieldCondition<T> : BinaryFieldOperatorCondition<T, decimal, decimal>
        where T : Sitecore.Rules.RuleContext
    {
        /// <summary>
        /// The logger instance.
        /// </summary>
        private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// A value indicating whether the bounds were manually initializated or not.
        /// </summary>
        private bool m_BoundsInitialized;

        /// <summary>
        /// The lower bound of the range.
        /// </summary>
        private decimal m_LowerBound;

        /// <summary>
        /// The upper bound of the range.
        /// </summary>
        private decimal m_UpperBound;

        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryNumericalFieldCondition{T}"/> class.
        /// </summary>
        public BinaryNumericalFieldCondition()
            : this(StaticServiceRegistrer.GetService<Strings.ILocalizedStringFetcher>(), StaticServiceRegistrer.GetService<QueryNodes.Builders.IQueryNodeBuilder>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryNumericalFieldCondition{T}"/> class.
        /// </summary>
        /// <param name="p_LocalizedStringFetcher">The localized string fetcher.</param>
        /// <param name="p_NodeBuilder">The node builder.</param>
        internal BinaryNumericalFieldCondition(Strings.ILocalizedStringFetcher p_LocalizedStringFetcher, QueryNodes.Builders.IQueryNodeBuilder p_NodeBuilder)
            : base(p_LocalizedStringFetcher, p_NodeBuilder)
        {
        }

        /// <summary>
        /// Gets the low.
        /// </summary>
        protected override decimal LowerBound
        {
            get
            {
                // Reading either bound triggers the one-time ordering of FirstValue and
                // SecondValue.
                this.InitializeBounds();
                return this.m_LowerBound;
            }
        }

        /// <summary>
        /// Gets the high.
        /// </summary>
        protected override decimal UpperBound
        {
            get
            {
                this.InitializeBounds();
                return this.m_UpperBound;
            }
        }

        /// <summary>
        /// The execute.
        /// </summary>
        /// <param name="p_RuleContext">
        /// The rule context.
        /// </param>
        /// <returns>
        /// A value indicating whether the field value is in range.
        /// </returns>
        protected override bool Execute(T p_RuleContext)
        {
            decimal itemValueFromField;
            // The field text is parsed as decimal. Text that decimal.TryParse rejects, such as
            // empty text, does not match the range.
            if (!decimal.TryParse(p_RuleContext.Item[FieldName], NumberStyles.Number, CultureInfo.InvariantCulture, out itemValueFromField))
            {
                return false;
            }

            // The decimal value is compared directly against the decimal bounds.
            return this.GetResultAccordingToFieldValue(itemValueFromField);
        }

        /// <summary>
        /// The get result according to field value.
        /// </summary>
        /// <param name="p_FieldValue">
        /// The field value.
        /// </param>
        /// <returns>
        /// A bool value
        /// </returns>
        protected bool GetResultAccordingToFieldValue(int p_FieldValue)
        {
            return this.GetResultAccordingToFieldValue((decimal)p_FieldValue);
        }

        /// <summary>
        /// The get result according to a decimal field value.
        /// </summary>
        /// <param name="p_FieldValue">
        /// The field value.
        /// </param>
        /// <returns>
        /// A bool value
        /// </returns>
        private bool GetResultAccordingToFieldValue(decimal p_FieldValue)
        {
            bool result = false;
            // These four operator IDs must stay in step with the base GetQueryNode, so that
            // evaluation and search agree on which ends are included.
            switch (this.OperatorId)
            {
                case "{58B41C65-4BCA-4AA6-A641-5AE9D3426D07}":
                    // Example: with bounds 5 and 20, a value of 20 gives false here, true for the
                    // closed case and the case that includes only the upper end, and false for the
                    // case that includes only the lower end.
                    result = this.LowerBound < p_FieldValue && p_FieldValue < this.UpperBound;
                    break;
                case "{9B9DE64E-4E78-407D-8740-5BDCC2B6AC13}":
                    result = this.LowerBound <= p_FieldValue && p_FieldValue <= this.UpperBound;
                    break;
                case "{45153D15-FBF7-4080-BCBE-388FACF3A561}":
                    result = this.LowerBound <= p_FieldValue && p_FieldValue < this.UpperBound;
                    break;
                case "{B56976AB-A7AB-4CDC-939A-AD7C2446CBEA}":
                    result = this.LowerBound < p_FieldValue && p_FieldValue <= this.UpperBound;
                    break;
                default:
                    // An unknown operator ID leaves the result false and is only logged at debug
                    // level.
                    this.m_Logger.Debug("Unhandled RangeOperatorIDs case: '{0}'.", this.OperatorId);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Initializes the Low and High properties.
        /// </summary>
        protected override void InitializeBounds()
        {
            if (!this.m_BoundsInitialized)
            {
                // No parsing happens here, so nothing can fail after the flag is set. Later
                // changes to FirstValue or SecondValue are not picked up by this instance.
                this.m_BoundsInitialized = true;
                // Example: FirstValue 20 and SecondValue 5 give a lower bound of 5 and an upper
                // bound of 20. Equal values give the same bounds from either branch.
                if (this.FirstValue < this.SecondValue)
                {
                    this.m_LowerBound = this.FirstValue;
                    this.m_UpperBound = this.SecondValue;
                }
                else
                {
                    this.m_LowerBound = this.SecondValue;
                    this.m_UpperBound = this.FirstValue;
                }
            }
        }
    }
}
