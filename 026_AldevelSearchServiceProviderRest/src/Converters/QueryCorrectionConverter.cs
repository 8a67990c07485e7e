/*
 * Rebuilds a "did you mean" correction from the REST payload: the corrected query text, and a list
 * of per-word corrections with their original word, replacement, offset and length.
 */
using System;
using System.Linq;
using Aldevel.Framework.Collections;
using Aldevel.Framework.SearchService;

namespace Aldevel.SearchServiceProvider.Rest.Converters
{
    public class QueryCorrectionConverter : IQueryCorrectionConverter
    {
        public QueryCorrection Convert(Aldevel.SearchProvider.Rest.Serialization.QueryCorrection p_Source)
        {
            // There is no null guard here, unlike the sibling converters. A null source fails with
            // a NullReferenceException on the first property read.
            return new QueryCorrection()
            {
                CorrectedQuery = p_Source.CorrectedQuery,
                WordCorrections = p_Source.WordCorrections.SelectOrDefault(wordCorrection =>
                                        new WordCorrection()
                                        {
                                            CorrectedWord = wordCorrection.CorrectedWord,
                                            Length = wordCorrection.Length,
                                            Offset = wordCorrection.Offset,
                                            OriginalWord = wordCorrection.OriginalWord
                                        }).ToList()
            };
        }
    }
}
