// Stand-in for the host's Sitecore.ContentSearch.Maintenance.IndexProperties: the keys an index keeps in its property store.
namespace Sitecore.ContentSearch.Maintenance
{
    public static class IndexProperties
    {
        public const string LastUpdatedKey = "last_updated";

        public const string LastUpdatedTimestamp = "last_updated_timestamp";

        public const string RebuildTime = "rebuild_time";
    }
}
