/*
 * Strings for custom event posts: the Authorization token type placed before the API key, the
 * request path, and the organization query parameter.
 */
namespace Aldevel.UsageAnalyticsClient
{
    public static class UsageAnalyticsConstants
    {
        #region Common

        public const string AUTHORIZATION_HEADER_TOKEN_TYPE = "Bearer";

        #endregion

        #region Custom Action

        public const string CUSTOM_ACTION_PATH = "/rest/ua/v15/analytics/custom";
        public const string ORGANIZATION_ID_QUERY_PARAMETER = "org";

        #endregion
    }
}
