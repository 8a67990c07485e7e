using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Rules.QueryNodes;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Core.Rules
{
    /// <summary>
    /// Encapsulates a rule condition.
    /// </summary>
    /// <typeparam name="TContext">The type of the rule context.</typeparam>
    public interface IAldevelCondition<TContext> where TContext : RuleContext
    {
        /// <summary>
        /// Validates this instance and puts any encountered error in the error report.
        /// </summary>
        /// <param name="p_Report">The error report.</param>
        void ValidateCondition(IErrorReport p_Report);

        /// <summary>
        /// Gets the query node.
        /// </summary>
        /// <param name="p_Context">The context.</param>
        /// <returns>The query node.</returns>
        IQueryNode GetQueryNode(ConditionContext p_Context);

        /// <summary>
        /// Gets the wrapped condition.
        /// </summary>
        /// <returns>The Sitecore rule condition.</returns>
        RuleCondition<TContext> GetWrappedCondition();
    }

    /// <summary>
    /// Defines the IDs of the range operators.
    /// </summary>
    public static class RangeOperatorIDs
    {
        #region Constants

        /// <summary>
        /// The between operator excluding boundaries id.
        /// </summary>
        public const string BETWEEN_EXCLUDING_BOUNDARIES = "{58B41C65-4BCA-4AA6-A641-5AE9D3426D07}";

        /// <summary>
        /// The between operator including boundaries id.
        /// </summary>
        public const string BETWEEN_INCLUDING_BOUNDARIES = "{9B9DE64E-4E78-407D-8740-5BDCC2B6AC13}";

        /// <summary>
        /// The between operator including lower bound only id.
        /// </summary>
        public const string BETWEEN_INCLUDING_LOWER_BOUND_ONLY = "{45153D15-FBF7-4080-BCBE-388FACF3A561}";

        /// <summary>
        /// The between operator including upper bound only id.
        /// </summary>
        public const string BETWEEN_INCLUDING_UPPER_BOUND_ONLY = "{B56976AB-A7AB-4CDC-939A-AD7C2446CBEA}";

        /// <summary>
        /// The range operators folder ID.
        /// </summary>
        public const string RANGE_OPERATORS_FOLDER = "{7F53A51C-054B-4277-A17F-8D4CDF47DE8A}";

        #endregion
    }
}
