/*
 * Holds one search hit: its identifiers and URIs, title, excerpt, summary and first-sentence text,
 * scores, flags, a loose field dictionary and an optional parent hit. Each highlighted text has
 * its own list of Highlight spans. The constructor starts all five of those lists and the Fields
 * dictionary empty through their checked setters.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.Framework.SearchService
{
    public class QueryResult
    {
        /// <summary>
        /// These are the backing stores for the checked setters; the getters return them directly,
        /// so callers can append spans in place.
        /// </summary>
        private IList<Highlight> m_ExcerptHighlights;
        /// <summary>
        /// Values are typed object, so readers must cast each field value themselves; the
        /// constructor's dictionary uses the default string comparer, so field-name lookups on it
        /// are case-sensitive.
        /// </summary>
        private IDictionary<string, object> m_Fields;
        private IList<Highlight> m_FirstSentencesHighlights;
        private IList<Highlight> m_PrintableUriHighlights;
        private IList<Highlight> m_SummaryHighlights;
        private IList<Highlight> m_TitleHighlights;

        public string ClickUri { get; set; }

        public string Excerpt { get; set; }

        public IList<Highlight> ExcerptHighlights
        {
            get { return m_ExcerptHighlights; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_ExcerptHighlights = value;
            }
        }

        public IDictionary<string, object> Fields
        {
            get { return m_Fields; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_Fields = value;
            }
        }

        public string FirstSentences { get; set; }

        public IList<Highlight> FirstSentencesHighlights
        {
            get { return m_FirstSentencesHighlights; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_FirstSentencesHighlights = value;
            }
        }

        public QueryResultFlags Flags { get; set; }

        public bool HasHtmlVersion { get; set; }

        public bool HasMobileHtmlVersion { get; set; }

        public bool IsTopResult { get; set; }

        /// <summary>
        /// Typed as QueryResult itself, so a result can point at another result of the same shape;
        /// it is left null by the constructor.
        /// </summary>
        public QueryResult ParentResult { get; set; }

        /// <summary>
        /// PercentScore is a double while Score is an int, and this class keeps them as separate
        /// stored values without deriving one from the other.
        /// </summary>
        public double PercentScore { get; set; }

        public string PrintableUri { get; set; }

        public IList<Highlight> PrintableUriHighlights
        {
            get { return m_PrintableUriHighlights; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_PrintableUriHighlights = value;
            }
        }

        public string RankingInfo { get; set; }

        public int Score { get; set; }

        public string Summary { get; set; }

        public IList<Highlight> SummaryHighlights
        {
            get { return m_SummaryHighlights; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_SummaryHighlights = value;
            }
        }

        public string Title { get; set; }

        public IList<Highlight> TitleHighlights
        {
            get { return m_TitleHighlights; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_TitleHighlights = value;
            }
        }

        /// <summary>
        /// Unsigned, so it cannot hold a negative count.
        /// </summary>
        public uint TotalNumberOfChildResults { get; set; }

        public string UniqueId { get; set; }

        public string Uri { get; set; }

        public QueryResult()
        {
            ExcerptHighlights = new List<Highlight>();
            Fields = new Dictionary<string, object>();
            FirstSentencesHighlights = new List<Highlight>();
            PrintableUriHighlights = new List<Highlight>();
            SummaryHighlights = new List<Highlight>();
            TitleHighlights = new List<Highlight>();
        }
    }
}
