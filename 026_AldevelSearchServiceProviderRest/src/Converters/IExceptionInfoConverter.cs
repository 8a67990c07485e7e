using Aldevel.Framework.SearchService;

namespace Aldevel.SearchServiceProvider.Rest.Converters
{
    /// <summary>
    /// Converts the service's exception info into result exception info.
    /// </summary>
    public interface IExceptionInfoConverter : IConverter<Aldevel.SearchProvider.Rest.Serialization.ExceptionInfo, QueryResultsExceptionInfo>
    {
    }
}
