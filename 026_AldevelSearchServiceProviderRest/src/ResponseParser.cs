/*
 * Turns the endpoint's JSON reply into QueryResults by deserializing it to a SearchResponse and
 * passing that to a ResponseConverter built with its default converters.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Rest.Serialization;

namespace Aldevel.SearchServiceProvider.Rest
{
    public class ResponseParser
    {
        public ResponseParser(ISerializer p_JsonSerializer)
        {
            Precondition.NotNull(p_JsonSerializer, () => p_JsonSerializer);
            m_JsonSerializer = p_JsonSerializer;
            m_ResponseConverter = new ResponseConverter();
        }

        public QueryResults ParseQueryResults(string p_JsonResponse)
        {
            // A null or empty reply is not deserialized; an empty SearchResponse is converted
            // instead, so the caller gets results built from default values.
            SearchResponse searchResponse = !string.IsNullOrEmpty(p_JsonResponse)
                ? m_JsonSerializer.DeserializeObjectFromString<SearchResponse>(p_JsonResponse)
                : new SearchResponse();

            return m_ResponseConverter.Convert(searchResponse);
        }

        private readonly ISerializer m_JsonSerializer;
        private readonly ResponseConverter m_ResponseConverter;
    }
}
