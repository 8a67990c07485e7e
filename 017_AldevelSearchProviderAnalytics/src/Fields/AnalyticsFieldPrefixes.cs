/*
 * Prefixes of analytics field names, joined to the field with a dot; for example, VISIT +
 * ".InteractionId" gives "visit.InteractionId".
 */
namespace Aldevel.SearchProvider.Analytics.Fields
{
    public static class AnalyticsFieldPrefixes
    {
        public const string ADDRESS = "address";
        public const string BROWSER = "browser";
        public const string CONTACT = "contact";
        /// <summary>
        /// Evaluates to "contact.PreferredAddress".
        /// </summary>
        public const string CONTACT_PREFERRED_ADDRESS = CONTACT + ".PreferredAddress";
        public const string CONTACT_TAG = "contactTag";
        public const string OPERATING_SYSTEM = "os";
        public const string VISIT = "visit";
        public const string VISIT_PAGE = "visitPage";
        public const string VISIT_PAGE_EVENT = "visitPageEvent";
        public const string WHO_IS = "whois";
    }
}
