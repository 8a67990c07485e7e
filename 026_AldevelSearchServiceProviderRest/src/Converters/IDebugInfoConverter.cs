/*
 * Declares a converter from the search service's debug info to query results debug info.
 */
using Aldevel.Framework.SearchService;

namespace Aldevel.SearchServiceProvider.Rest.Converters
{
    public interface IDebugInfoConverter : IConverter<Aldevel.SearchProvider.Rest.Serialization.DebugInfo, QueryResultsDebugInfo>
    {
    }
}
