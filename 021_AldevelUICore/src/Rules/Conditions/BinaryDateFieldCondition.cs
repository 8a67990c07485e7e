namespace Aldevel.UI.Core.Rules.Conditions
{
    using System;
    using System.Reflection;

    using Aldevel.Framework.Log;
    using Aldevel.Framework.Utils;
    using Aldevel.UI.Core.ServiceLocator;

    /// <summary>
    /// Represents a condition for a binary date operation.
    /// </summary>
    /// <typeparam name="T">The type of the item being processed by the rule.</typeparam>
    public class BinaryDateFieldCondition<T> : BinaryFieldOperatorCondition<T, DateTime, string>
        where T : Sitecore.Rules.RuleContext
    {
        /// <summary>
        /// The logger instance.
        /// </summary>
        private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// A value indicating whether the bounds were manually initializated or not.
        /// </summary>
        private bool m_BoundInitialized;

        /// <summary>
        /// The lower bound of the range.
        /// </summary>
        private DateTime m_LowerBound;

        /// <summary>
        /// The upper bound of the range.
        /// </summary>
        private DateTime m_UpperBound;

        /// <summary>
        /// Gets the low.
        /// </summary>
        protected override DateTime LowerBound
        {
            // Reading either bound triggers the one-time parse, so the bounds are never read
            // before FirstValue and SecondValue are parsed.
            get
            {
                this.InitializeBounds();
                return this.m_LowerBound;
            }
        }

        /// <summary>
        /// Gets the high.
        /// </summary>
        protected override DateTime UpperBound
        {
            get
            {
                this.InitializeBounds();
                return this.m_UpperBound;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryDateFieldCondition{T}"/> class.
        /// </summary>
        public BinaryDateFieldCondition()
           : this(StaticServiceRegistrer.GetService<Strings.ILocalizedStringFetcher>(), StaticServiceRegistrer.GetService<QueryNodes.Builders.IQueryNodeBuilder>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryDateFieldCondition{T}"/> class.
        /// </summary>
        /// <param name="p_LocalizedStringFetcher">The localized string fetcher.</param>
        /// <param name="p_NodeBuilder">The node builder.</param>
        internal BinaryDateFieldCondition(Strings.ILocalizedStringFetcher p_LocalizedStringFetcher, QueryNodes.Builders.IQueryNodeBuilder p_NodeBuilder)
            : base(p_LocalizedStringFetcher, p_NodeBuilder)
        {
        }

        /// <summary>
        /// The execute.
        /// </summary>
        /// <param name="p_RuleContext">The rule context.</param>
        /// <returns>
        /// A value indicating whether the field value is in range.
        /// </returns>
        protected override bool Execute(T p_RuleContext)
        {
            bool result = false;
            // The field text goes through the same ParseDate as the two bounds, so the item and
            // the range are compared under one parsing.
            DateTime itemValueFromField = ParseDate(p_RuleContext.Item[this.FieldName]);
            DateTime low = this.LowerBound;
            DateTime high = this.UpperBound;
            {
                // These four operator IDs must stay in step with the base GetQueryNode. Otherwise
                // rule evaluation and the search query disagree on whether the ends are included.
                switch (this.OperatorId)
                {
                    case "{58B41C65-4BCA-4AA6-A641-5AE9D3426D07}":
                        // Both ends are excluded. A field value equal to the lower or upper bound
                        // gives false.
                        result = low < itemValueFromField && itemValueFromField < high;
                        break;
                    case "{9B9DE64E-4E78-407D-8740-5BDCC2B6AC13}":
                        result = low <= itemValueFromField && itemValueFromField <= high;
                        break;
                    case "{45153D15-FBF7-4080-BCBE-388FACF3A561}":
                        // The lower end is included and the upper end excluded. A value equal to
                        // the lower bound gives true; a value equal to the upper bound gives
                        // false.
                        result = low <= itemValueFromField && itemValueFromField < high;
                        break;
                    case "{B56976AB-A7AB-4CDC-939A-AD7C2446CBEA}":
                        result = low < itemValueFromField && itemValueFromField <= high;
                        break;
                    default:
                        // An unknown operator ID leaves the result false and is only logged at
                        // debug level.
                        this.m_Logger.Debug("Unhandled RangeOperatorIDs case: '{0}'.", this.OperatorId);
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Initializes the <see cref="BinaryFieldOperatorCondition{TContext,TRealValue,TValue}.LowerBound"/> and <see cref="BinaryFieldOperatorCondition{TContext,TRealValue,TValue}.UpperBound"/> properties.
        /// </summary>
        protected override void InitializeBounds()
        {
            if (!this.m_BoundInitialized)
            {
                // The flag is set before parsing. If ParseDate throws, later reads do not retry,
                // and the bounds stay at default(DateTime).
                this.m_BoundInitialized = true;
                DateTime firstValue = ParseDate(this.FirstValue);
                DateTime secondValue = ParseDate(this.SecondValue);

                // The two values are ordered, so they may be entered either way round. Equal
                // values take the else branch, which gives the same bounds.
                if (firstValue < secondValue)
                {
                    this.m_LowerBound = firstValue;
                    this.m_UpperBound = secondValue;
                }
                else
                {
                    this.m_LowerBound = secondValue;
                    this.m_UpperBound = firstValue;
                }
            }
        }

        /// <summary>
        /// Parses the specified date.
        /// </summary>
        /// <param name="p_Value">The value.</param>
        /// <returns>The parsed <see cref="DateTime"/> if it succeeds or <see cref="DateTime.MinValue"/> otherwise.</returns>
        private static DateTime ParseDate(string p_Value)
        {
            return DateUtilExtensions.ParseDate(p_Value);
        }
    }
}
