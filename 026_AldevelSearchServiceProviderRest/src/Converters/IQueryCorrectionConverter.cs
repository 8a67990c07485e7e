using Aldevel.Framework.SearchService;

namespace Aldevel.SearchServiceProvider.Rest.Converters
{
    /// <summary>
    /// Converts one query correction of the service.
    /// </summary>
    public interface IQueryCorrectionConverter : IConverter<Aldevel.SearchProvider.Rest.Serialization.QueryCorrection, QueryCorrection>
    {
    }
}
