/*
 * Maps a deserialized search response onto the search-service QueryResults model. Each nested part
 * goes to a dedicated converter. The list-valued parts are group-by results, query corrections and
 * individual results. Each of them is wrapped in a ListConverter that applies the element
 * converter to the items. The parameterless constructor wires in the default converter set, and
 * the second constructor accepts substitutes, for example in tests.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.SearchService;
using Aldevel.SearchProvider.Rest.Serialization;
using GroupByResult = Aldevel.SearchProvider.Rest.Serialization.GroupByResult;
using QueryCorrection = Aldevel.SearchProvider.Rest.Serialization.QueryCorrection;

namespace Aldevel.SearchServiceProvider.Rest
{
    public class ResponseConverter
    {
        /// <summary>
        /// The default result converter is itself composed from a highlight converter and a
        /// result-flags converter.
        /// </summary>
        public ResponseConverter() : this(new Converters.DebugInfoConverter(), new Converters.ExceptionInfoConverter(), new Converters.GroupByResultConverter(), new Converters.QueryCorrectionConverter(), new Converters.QueryResultConverter(new Converters.HighlightConverter(), new Converters.QueryResultFlagsConverter()))
        {   
        }

        /// <summary>
        /// All five converters must be non-null. The three element converters are wrapped in list
        /// converters once here and reused on every Convert call.
        /// </summary>
        public ResponseConverter(Converters.IDebugInfoConverter p_DebugInfoConverter, Converters.IExceptionInfoConverter p_ExceptionInfoConverter, Converters.IGroupByResultConverter p_GroupByResultConverter, Converters.IQueryCorrectionConverter p_QueryCorrectionConverter, Converters.IQueryResultConverter p_QueryResultConverter)
        {
            Precondition.NotNull(p_DebugInfoConverter, () => p_DebugInfoConverter);
            Precondition.NotNull(p_ExceptionInfoConverter, () => p_ExceptionInfoConverter);
            Precondition.NotNull(p_GroupByResultConverter, () => p_GroupByResultConverter);
            Precondition.NotNull(p_QueryCorrectionConverter, () => p_QueryCorrectionConverter);
            Precondition.NotNull(p_QueryResultConverter, () => p_QueryResultConverter);

            m_DebugInfoConverter = p_DebugInfoConverter;
            m_ExceptionInfoConverter = p_ExceptionInfoConverter;
            m_GroupByResultsConverter = new Converters.ListConverter<GroupByResult, Framework.SearchService.GroupByResult>(p_GroupByResultConverter);
            m_QueryCorrectionsConverter = new Converters.ListConverter<QueryCorrection, Framework.SearchService.QueryCorrection>(p_QueryCorrectionConverter);
            m_QueryResultsConverter = new Converters.ListConverter<SearchResult, Framework.SearchService.QueryResult>(p_QueryResultConverter);
        }

        /// <summary>
        /// Scalar durations are copied as they are, and the untouched response is kept as
        /// OriginalQueryResults so that callers can still reach the raw fields. The counts are cast
        /// to uint. In the default unchecked context, a signed source value of -1 would become
        /// 4294967295 rather than throwing.
        /// </summary>
        public QueryResults Convert(SearchResponse p_Response)
        {
            Precondition.NotNull(p_Response, () => p_Response);

            return new QueryResults
            {
                Debug = m_DebugInfoConverter.Convert(p_Response.Debug),
                Duration = p_Response.Duration,
                Exception = m_ExceptionInfoConverter.Convert(p_Response.Exception),
                GroupByResults = m_GroupByResultsConverter.Convert(p_Response.GroupByResults),
                IndexDuration = p_Response.IndexDuration,
                OriginalQueryResults = p_Response,
                QueryCorrections = m_QueryCorrectionsConverter.Convert(p_Response.QueryCorrections),
                Results = m_QueryResultsConverter.Convert(p_Response.Results),
                TotalCount = (uint)p_Response.TotalCount,
                TotalCountFiltered = (uint)p_Response.TotalCountFiltered
            };
        }

        private readonly Converters.IDebugInfoConverter m_DebugInfoConverter;
        private readonly Converters.IExceptionInfoConverter m_ExceptionInfoConverter;
        private readonly Converters.ListConverter<GroupByResult, Framework.SearchService.GroupByResult> m_GroupByResultsConverter;
        private readonly Converters.ListConverter<QueryCorrection, Framework.SearchService.QueryCorrection> m_QueryCorrectionsConverter;
        private readonly Converters.ListConverter<SearchResult, Framework.SearchService.QueryResult> m_QueryResultsConverter;
    }
}
