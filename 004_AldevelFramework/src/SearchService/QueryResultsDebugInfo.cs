/*
 * Debug details for a query: the advanced, basic, constant and disjunction expression strings, the
 * user identities and the ranking expressions. The constructor starts both lists empty through
 * their setters, so they can be enumerated right away.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.SearchService
{
    public class QueryResultsDebugInfo
    {
        private IList<Identity> m_UserIdentities;
        private IList<RankingExpression> m_RankingExpressions;

        public string AdvancedExpression { get; set; }

        public string BasicExpression { get; set; }

        public string ConstantExpression { get; set; }

        public string DisjunctionExpression { get; set; }

        public IList<Identity> UserIdentities
        {
            get { return m_UserIdentities; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_UserIdentities = value;
            }
        }

        /// <summary>
        /// Uses the same RankingExpression type that QueryParams sends, so request entries and
        /// debug entries share the Expression and Modifier shape.
        /// </summary>
        public IList<RankingExpression> RankingExpressions
        {
            get { return m_RankingExpressions; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_RankingExpressions = value;
            }
        }

        public QueryResultsDebugInfo()
        {
            UserIdentities = new List<Identity>();
            RankingExpressions = new List<RankingExpression>();
        }
    }
}
