/*
 * Maps a REST search result onto the framework's QueryResult, copying scalar values directly and
 * handing the highlight lists and flags to converters supplied through the constructor. The five
 * highlight lists all go through one ListConverter that the constructor builds around the
 * single-highlight converter. A parent result is mapped by calling Convert on it, so a chain of
 * parents becomes a matching chain of QueryResults.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.SearchService;

namespace Aldevel.SearchServiceProvider.Rest.Converters
{
    public class QueryResultConverter : IQueryResultConverter
    {
        /// <summary>
        /// Wraps the per-highlight converter so each highlight list on a result is converted in one
        /// call.
        /// </summary>
        private readonly ListConverter<Aldevel.SearchProvider.Rest.Serialization.Highlight, Highlight> m_HighlightsConverter;
        private readonly IQueryResultFlagsConverter m_FlagsConverter;

        public QueryResultConverter(IHighlightConverter p_HighlightConverter, IQueryResultFlagsConverter p_FlagsConverter)
        {
            Precondition.NotNull(p_HighlightConverter, () => p_HighlightConverter);
            Precondition.NotNull(p_FlagsConverter, () => p_FlagsConverter);

            // Built once here and reused for every result and parent result this instance
            // converts.
            m_HighlightsConverter = new ListConverter<Aldevel.SearchProvider.Rest.Serialization.Highlight, Highlight>(p_HighlightConverter);
            m_FlagsConverter = p_FlagsConverter;
        }

        /// <summary>
        /// A null source yields null, and this is what ends the recursion through ParentResult at
        /// the top of a parent chain.
        /// </summary>
        public QueryResult Convert(Aldevel.SearchProvider.Rest.Serialization.SearchResult p_Source)
        {
            QueryResult queryResult = null;

            if (p_Source != null)
            {
                // Fields falls back to an empty dictionary when Raw is null, so callers always get
                // a non-null Fields on a converted result.
                queryResult = new QueryResult()
                {
                    ClickUri = p_Source.ClickUri,
                    Excerpt = p_Source.Excerpt,
                    ExcerptHighlights = m_HighlightsConverter.Convert(p_Source.ExcerptHighlights),
                    Fields = p_Source.Raw ?? new Dictionary<string, object>(),
                    FirstSentences = p_Source.FirstSentences,
                    FirstSentencesHighlights = m_HighlightsConverter.Convert(p_Source.FirstSentencesHighlights),
                    Flags = m_FlagsConverter.Convert(p_Source.Flags),
                    HasHtmlVersion = p_Source.HasHtmlVersion,
                    HasMobileHtmlVersion = p_Source.HasMobileHtmlVersion,
                    IsTopResult = p_Source.IsTopResult,
                    ParentResult = Convert(p_Source.ParentResult),
                    PercentScore = p_Source.PercentScore,
                    PrintableUri = p_Source.PrintableUri,
                    PrintableUriHighlights = m_HighlightsConverter.Convert(p_Source.PrintableUriHighlights),
                    RankingInfo = p_Source.RankingInfo,
                    Score = p_Source.Score,
                    Summary = p_Source.Summary,
                    SummaryHighlights = m_HighlightsConverter.Convert(p_Source.SummaryHighlights),
                    Title = p_Source.Title,
                    TitleHighlights = m_HighlightsConverter.Convert(p_Source.TitleHighlights),
                    UniqueId = p_Source.UniqueId,
                    Uri = p_Source.Uri
                };
            }

            return queryResult;
        }
    }
}
