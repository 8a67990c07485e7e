/*
 * Runs a search on behalf of a named user.
 */
using Aldevel.Framework.SearchService;

namespace Aldevel.SearchServiceProvider.Rest
{
    public interface ISearchQueryHelper
    {
        QueryResults ExecuteQuery(QueryParams p_QueryParams, string p_Username);
    }
}
