/*
 * Release revision identifiers for Sitecore 8.1 through 9.2, held as string constants, so they are
 * compared as text against revision strings rather than as numbers.
 */
namespace Aldevel.Framework.Compatibility
{
    public static class SitecoreRevisions
    {
        /// <summary>
        /// Within each version the updates are listed in ascending numeric order, for example
        /// 151003 &lt; 151207 &lt; 160302 &lt; 160519 for 8.1.
        /// </summary>
        public const string SITECORE_81_INITIAL_RELEASE = "151003";
        public const string SITECORE_81_UPDATE_1 = "151207";
        public const string SITECORE_81_UPDATE_2 = "160302";
        public const string SITECORE_81_UPDATE_3 = "160519";

        public const string SITECORE_82_INITIAL_RELEASE = "160729";
        public const string SITECORE_82_UPDATE_1 = "161115";
        public const string SITECORE_82_UPDATE_2 = "161221";
        public const string SITECORE_82_UPDATE_3 = "170407";
        public const string SITECORE_82_UPDATE_4 = "170614";
        public const string SITECORE_82_UPDATE_5 = "170728";

        public const string SITECORE_90_INITIAL_RELEASE = "171002";

        public const string SITECORE_91_INITIAL_RELEASE = "1564";

        public const string SITECORE_92_INITIAL_RELEASE = "2893";
    }
}
