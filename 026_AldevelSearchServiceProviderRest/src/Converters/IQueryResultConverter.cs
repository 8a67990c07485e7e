using Aldevel.Framework.SearchService;

namespace Aldevel.SearchServiceProvider.Rest.Converters
{
    /// <summary>
    /// Converts one search result of the service.
    /// </summary>
    public interface IQueryResultConverter : IConverter<Aldevel.SearchProvider.Rest.Serialization.SearchResult, QueryResult>
    {
    }
}
