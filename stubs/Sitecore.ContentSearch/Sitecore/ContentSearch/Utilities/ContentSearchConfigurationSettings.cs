// Stand-in for the host's content-search settings: read from the host config's ContentSearch.* settings.
using Sitecore.Configuration;

namespace Sitecore.ContentSearch.Utilities
{
    public class ContentSearchConfigurationSettings : IContentSearchConfigurationSettings
    {
        public bool ConvertQueryDatesToUtc { get; set; } = Settings.GetBoolSetting("ContentSearch.ConvertQueryDatesToUtc", false);

        public string IndexDateFormat() => Settings.GetSetting("ContentSearch.DateFormat", "yyyyMMdd");

        public bool EnableSearchDebug() => Settings.GetBoolSetting("ContentSearch.EnableSearchDebug", false);

        public long FieldReaderCache() => Settings.GetIntSetting("ContentSearch.FieldReaderCache", 1000);
    }
}
