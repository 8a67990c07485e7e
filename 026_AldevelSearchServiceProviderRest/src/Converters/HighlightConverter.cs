/*
 * Copies the offset and length of one REST highlight into the service's Highlight type.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.SearchService;

namespace Aldevel.SearchServiceProvider.Rest.Converters
{
    public class HighlightConverter : IHighlightConverter
    {
        public Highlight Convert(Aldevel.SearchProvider.Rest.Serialization.Highlight p_Source)
        {
            // A null source is rejected. ListConverter relies on this class to convert each item
            // of a highlight list.
            Precondition.NotNull(p_Source, () => p_Source);

            return new Highlight()
            {
                Length = p_Source.Length,
                Offset = p_Source.Offset
            };
        }
    }
}
