using Aldevel.Framework.SearchService;

namespace Aldevel.SearchServiceProvider.Rest.Converters
{
    /// <summary>
    /// Converts the service's ';'-separated result flags.
    /// </summary>
    public interface IQueryResultFlagsConverter : IConverter<string, QueryResultFlags>
    {
    }
}
