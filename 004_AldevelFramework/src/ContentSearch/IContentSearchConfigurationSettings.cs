/*
 * Content search settings: a settable flag for converting query dates to UTC, plus the index date
 * format, a search debug switch and a long FieldReaderCache value.
 */
namespace Aldevel.Framework.ContentSearch
{
    public interface IContentSearchConfigurationSettings
    {
        bool ConvertQueryDatesToUtc { get; set; }

        string IndexDateFormat();
        bool EnableSearchDebug();
        long FieldReaderCache();
    }
}
