/*
 * Day counts offered as defaults for how long analytics index data is kept and how often it is
 * cleaned up.
 */
namespace Aldevel.SearchProvider.Analytics
{
    public static class AnalyticsDefaultValues
    {
        #region Analytics Storage

        public const int DEFAULT_INDEX_DURATION_IN_DAYS = 365;
        public const int DEFAULT_CLEANUP_SCHEDULE_IN_DAYS = 7;

        #endregion
    }
}
