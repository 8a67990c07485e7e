using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.UI.Core.Expressions
{
    /// <summary>
    /// Ranking Scope describing how <see cref="SearchResultItem"/> instances should be ranked.
    /// </summary>
    public class RankingScope :
        AbstractCloudObject
    {
        /// <summary>
        /// These are the serialized property keys; changing one breaks reading previously stored
        /// scopes.
        /// </summary>
        internal const string RANKING_EXPRESSIONS_FIELD = "rankingExpressions";
        internal const string RANKING_FUNCTIONS_FIELD = "rankingFunctions";
        internal const string TEXTUAL_RANKING_EXPRESSIONS_FIELD = "textualRankingExpressions"; 


        /// <summary>
        /// List of <see cref="RankingExpression"/>, used on rules which do not directly allow for <see cref="RankingExpression"/>.
        /// </summary>
        public List<RankingExpression> RankingExpressions
        {
            get
            {
                // A fresh empty list is returned when the property is missing, so items added to
                // that returned list may not be stored.
                return GetProperty<List<RankingExpression>>(RANKING_EXPRESSIONS_FIELD, new List<RankingExpression>());
            }
            set
            {
                SetProperty(RANKING_EXPRESSIONS_FIELD, value);
            }
        }

        /// <summary>
        /// List of <see cref="RankingFunction"/>. Not all supported Rules support multiple Ranking Functions.
        /// </summary>
        public List<RankingFunction> RankingFunctions
        {
            get
            {
                return GetProperty<List<RankingFunction>>(RANKING_FUNCTIONS_FIELD, new List<RankingFunction>());
            }
            set
            {
                SetProperty(RANKING_FUNCTIONS_FIELD, value);
            }
        }

        /// <summary>
        /// List of <see cref="TextualRankingExpression"/>. Not all supported rules support this element.
        /// </summary>
        public List<TextualRankingExpression> TextualRankingExpressions
        {
            get
            {
                return GetProperty<List<TextualRankingExpression>>(TEXTUAL_RANKING_EXPRESSIONS_FIELD, new List<TextualRankingExpression>());
            }
            set
            {
                SetProperty(TEXTUAL_RANKING_EXPRESSIONS_FIELD, value);
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public RankingScope()
        {
            // Storing empty lists up front means the getters return the stored list, so additions
            // made through them persist.
            RankingExpressions = new List<RankingExpression>();
            RankingFunctions = new List<RankingFunction>();
            TextualRankingExpressions = new List<TextualRankingExpression>();
        }
    }
}
