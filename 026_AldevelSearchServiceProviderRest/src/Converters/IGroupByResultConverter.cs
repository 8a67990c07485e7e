using Aldevel.Framework.SearchService;

namespace Aldevel.SearchServiceProvider.Rest.Converters
{
    /// <summary>
    /// Converts one group-by result of the service.
    /// </summary>
    public interface IGroupByResultConverter : IConverter<Aldevel.SearchProvider.Rest.Serialization.GroupByResult, GroupByResult>
    {
    }
}
