using Aldevel.Framework.Configuration;
using Aldevel.Framework.Serialization;

namespace Aldevel.UI.Core.Expressions
{
    /// <summary>
    /// Ranking expression to specify a ranking of an <see cref="SearchResultItem"/> using one of the available ranking functions. This allows for multiple weighted ranking functions.
    /// </summary>
    /// <remarks>
    /// RankingFunctions are not very useful by themselves, they require the underlying ranking rule to have a ranking weight of a ranking specified for the <see cref="RankingFunction"/> to be of any value.
    /// </remarks>
    public class RankingFunction :
        AbstractCloudObject
    {
        /// <summary>
        /// Stored key names; "normalizeWeight" keeps the same spelling as the serialized field.
        /// </summary>
        internal const string EXPRESSION_FIELD = "expression";
        internal const string NORMALIZE_WEIGHT = "normalizeWeight";

        /// <summary>
        /// One of Linear, Logarithmic, FastLogarithmic, Inverse or a custom Ranking Expression.
        /// </summary>
        /// <example>
        /// Basic (Non-Parameterized)
        /// - Linear
        /// - Logarithmic
        /// - FastLogarithmic
        /// - Inverse
        ///
        /// Intermediate
        /// - Sum(XX.YY)
        ///
        /// Custom (Parameterized)
        /// - ((log(objectID)*10) + (year*2))*1
        ///
        /// Calculated
        /// - DateToStr(Time, YYYY-MM-DDTHH:mm:ss.SSSZ)
        /// 
        /// Conditional
        /// - If(@criteria="chili","25" ,If(@criteria="potato","5", "0"))
        /// </example>
        public string Expression
        {
            get
            {
                // Null when no expression is set.
                return GetProperty<string>(EXPRESSION_FIELD, null);
            }
            set
            {
                SetProperty(EXPRESSION_FIELD, value);
            }
        }

        /// <summary>
        /// Should this ranking be normalized such that it does not depend on the value of the ranking weight.
        /// </summary>
        public bool NormalizeWeight
        {
            get
            {
                // False when unset, so weights apply unnormalized by default.
                return GetProperty<bool>(NORMALIZE_WEIGHT, false);
            }
            set
            {
                SetProperty(NORMALIZE_WEIGHT, value);
            }
        }
    }
}
