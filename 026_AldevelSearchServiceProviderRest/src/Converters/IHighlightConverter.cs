using Aldevel.Framework.SearchService;

namespace Aldevel.SearchServiceProvider.Rest.Converters
{
    /// <summary>
    /// Converts one highlight of the service.
    /// </summary>
    public interface IHighlightConverter : IConverter<Aldevel.SearchProvider.Rest.Serialization.Highlight, Highlight>
    {
    }
}
