using Aldevel.Framework.Configuration;
using Aldevel.Framework.Serialization;
using Aldevel.UI.Core.Rules.QueryNodes;

namespace Aldevel.UI.Core.Expressions
{
    /// <summary>
    /// Expression to specify a single ranking. This allows for multiple rankings to exist alongside one another.
    /// </summary>
    /// <remarks>
    /// RankingExpressions in itself are not very useful as they require an underlying Priority Rule to be of any value, and not all Rules allow for multiple RankingExpressions.
    /// </remarks>
    public class RankingExpression :
        AbstractCloudObject
    {
        /// <summary>
        /// These serialized keys are shared by name with other expression classes, so keep them
        /// matching.
        /// </summary>
        internal const string EXPRESSION_FIELD = "expression";
        internal const string MODIFIER_FIELD = "modifier";

        /// <summary>
        /// Query Expression used to specify the expression to use for the ranking range.
        /// </summary>
        public IQueryNode Expression
        {
            get
            {
                return GetProperty<IQueryNode>(EXPRESSION_FIELD, null);
            }
            set
            {
                SetProperty(EXPRESSION_FIELD, value);
            }
        }

        /// <summary>
        /// Integer value indicating the percent value to use for ranking. This number should be a whole percent and is not represented as a decimal value.
        /// </summary>
        /// <example>7 for 7 percent; 85 for 85 percent; 122 for 122 percent.</example>
        public int Modifier
        {
            get
            {
                // Zero when unset. The value is a whole percent, so 85 means 85% and is not 0.85.
                return GetProperty<int>(MODIFIER_FIELD, 0);
            }
            set
            {
                SetProperty(MODIFIER_FIELD, value);
            }
        }
    }
}
