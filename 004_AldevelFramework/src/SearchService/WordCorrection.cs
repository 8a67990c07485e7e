/*
 * Records one word's original and corrected text together with its Offset and Length as plain
 * ints.
 */
namespace Aldevel.Framework.SearchService
{
    public class WordCorrection
    {
        public int Offset { get; set; }

        public int Length { get; set; }

        public string OriginalWord { get; set; }

        public string CorrectedWord { get; set; }
    }
}
