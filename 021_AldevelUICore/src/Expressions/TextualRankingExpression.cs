using Aldevel.Framework.Serialization;

namespace Aldevel.UI.Core.Expressions
{
    /// <summary>
    /// Expression to specify how textual fields on an <see cref="SearchResultItem"/> should be ranked based on similarity to the <see cref="QueryValueNode"/>
    /// </summary>
    /// <remarks>
    /// TextualRankingExpressions do nothing by themselves, they require the underlying rule to specify a textual ranking weight for them to be of any value.
    /// This means that only Rules containing TextualRankingWeights can utilize TextualRankingExpressions effectively.
    /// </remarks>
    public class TextualRankingExpression :
        AbstractCloudObject
    {
        /// <summary>
        /// The stored key; an unset expression reads back as an empty string, not null.
        /// </summary>
        internal const string EXPRESSION_FIELD = "expression";

        /// <summary>
        /// SQL Like expression indicating the tags to rank and the lowercase ranking to use, if none is specified, 1 will be used.
        /// 
        /// The textual ranking options are compound expressions which have the form:
        /// [-]TAG_EXPRESSION1;[-]TAG_EXPRESSION2... where [-] represents an optional character for negation.
        /// 
        /// The TAG_EXPRESSION used in the ranking expressions are of the form
        /// TAG[=VALUE], where:
        ///   - TAG is the name of an existing tag, or a pattern such as *, WEB* which will match existing tags.
        ///   - If VALUE is not specified, the rank potential score will be applied to the exact value that matches the query. This should be used for tags containing a lot of unique values (e.g., author name).
        ///   - If a VALUE is specified, the rank potential scores will be affected only to given values. This should be used for tags containing a lot values that tend to be repeated (e.g., source, author city, etc.).
        ///
        /// </summary>
        public string Expression
        {
            // Unlike the other expression classes, the default here is an empty string, so callers
            // should test for emptiness rather than null.
            get { return GetProperty(EXPRESSION_FIELD, ""); }
            set { SetProperty(EXPRESSION_FIELD, value); }
        }
    }
}
