/*
 * Pairs a corrected query string with a list of WordCorrection entries; the constructor starts
 * that list empty through its checked setter, so entries can be appended right away.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.SearchService
{
    public class QueryCorrection
    {
        private IList<WordCorrection> m_WordCorrections;

        public string CorrectedQuery { get; set; }

        public IList<WordCorrection> WordCorrections
        {
            get { return m_WordCorrections; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_WordCorrections = value;
            }
        }

        public QueryCorrection()
        {
            WordCorrections = new List<WordCorrection>();
        }
    }
}
