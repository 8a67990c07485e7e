/*
 * Holds the item ID that AddPermissions looks up in the core database.
 */
namespace Aldevel.SearchProvider.Analytics
{
    public static class AnalyticsConstants
    {
        #region Item IDs

        public const string EXPERIENCE_PROFILE_ITEM_ID = "{0C7E1472-09C8-4B2F-B8A2-C829146DC94A}";

        #endregion
    }
}
