/*
 * Holds an API key, an organization id and an analytics URL as const strings, which are copied
 * into each assembly that reads them.
 */
using Sitecore.Diagnostics.Base.Annotations;

namespace Aldevel.SearchProvider.Licensing
{
    [UsedImplicitly]
    public static class PingHomeConstants
    {
        public const string API_KEY = "YOUR_API_KEY";
        public const string ORGANIZATION_ID = "YOUR_ORGANIZATION_ID";
        public const string ANALYTICS_URL = "https://analytics.example";
    }
}
