/*
 * Maps the REST-deserialized debug block onto the service's QueryResultsDebugInfo. The four
 * expression strings are copied as they are, and the ranking-expression and user-identity
 * collections are rebuilt item by item into the service's own types.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.SearchService;
using System.Linq;

namespace Aldevel.SearchServiceProvider.Rest.Converters
{
    public class DebugInfoConverter : IDebugInfoConverter
    {
        public QueryResultsDebugInfo Convert(Aldevel.SearchProvider.Rest.Serialization.DebugInfo p_Source)
        {
            // A null source is rejected here, before any property is read.
            Precondition.NotNull(p_Source, () => p_Source);

            return new QueryResultsDebugInfo()
            {
                AdvancedExpression = p_Source.AdvancedExpression,
                BasicExpression = p_Source.BasicExpression,
                ConstantExpression = p_Source.ConstantExpression,
                DisjunctionExpression = p_Source.DisjunctionExpression,
                RankingExpressions = p_Source.RankingExpressions.SelectOrDefault(rankingExpression =>
                new RankingExpression()
                {
                    Expression = rankingExpression.Expression,
                    Modifier = rankingExpression.Modifier
                }).ToList(),
                UserIdentities = p_Source.UserIdentities.SelectOrDefault(userIdentity =>
                new Identity()
                {
                    Name = userIdentity.Name,
                    Provider = userIdentity.Provider,
                    Type = userIdentity.Type
                }).ToList()
            };
        }
    }
}
