/*
 * Runs a search query over a client session, turning QueryParams into QueryResults.
 */
using Aldevel.Framework.SearchService;

namespace Aldevel.Framework.Connection
{
    public interface IClientSessionWrapper
    {
        QueryResults ExecuteQuery(QueryParams p_QueryParams);
    }
}
