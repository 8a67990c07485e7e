// Stand-in for the host's Sitecore.ContentSearch.Utilities.IContentSearchConfigurationSettings: the content search settings the host's service locator hands out.
namespace Sitecore.ContentSearch.Utilities
{
    public interface IContentSearchConfigurationSettings
    {
        bool ConvertQueryDatesToUtc { get; set; }

        string IndexDateFormat();

        bool EnableSearchDebug();

        long FieldReaderCache();
    }
}
