/*
 * Compile-time string constants for UI event names, REST and CDN endpoints, dialog sizes, a
 * registry key, culture script paths and editor section lists. Some are built from other
 * constants, so changing a base value changes every value derived from it. Const values are copied
 * into calling assemblies at compile time, so those assemblies must be rebuilt to pick up a
 * change.
 */
namespace Aldevel.UI.Core
{
    public static class AldevelUIConstants
    {
        #region Constants

        public const string CHANGE_EVENT = "event:change";
        public const string CHECKBOX_CHANGE_EVENT = "event:checkboxchange";

        public const string CONTROL_VALUE_ARGUMENT = "value";
        public const string ALDEVEL_SEARCH_PAGE_TEMPLATE_NAME = "Aldevel Search Page";
        public const string ALDEVEL_REST_ENDPOINT = "/aldevel/rest";
        public const string CLOUD_PLATFORM_REST_ENDPOINT = "/rest";
        /// <summary>
        /// Kept private because it only serves as the shared base of the two CDN URIs below, each
        /// of which appends its own path segment.
        /// </summary>
        private const string ALDEVEL_CDN_DEFAULT_URI = "https://static.cloud.aldevel.com";
        public const string ALDEVEL_SEARCH_UI_CDN_DEFAULT_URI = ALDEVEL_CDN_DEFAULT_URI + "/searchui";
        public const string ALDEVEL_CFSC_UI_CDN_DEFAULT_URI = ALDEVEL_CDN_DEFAULT_URI + "/coveoforsitecore";
        public const string ALDEVEL_USAGE_ANALYTICS_REST_ENDPOINT = "/aldevel/rest/ua";

        public const string DATASOURCE_TEMPLATE = "Datasource Template";
        /// <summary>
        /// In .NET custom date formats the slash stands for the culture's date separator, so the
        /// output differs by culture unless an invariant culture does the formatting.
        /// </summary>
        public const string DEFAULT_DATE_FORMAT = "yyyy/MM/dd";
        public const string DEFAULT_FACET_SORT = "occurrences";
        public const string DIALOG_HEIGHT = "480";
        public const string DIALOG_WIDTH = "720";
        public const string DEBUG_MODE_REGISTRY_KEY = "/Current_User/Page Editor/Show/Aldevel/Debug Mode";
        public const string DOMAIN_DICTIONARY_NAME = "Aldevel Hive";
        public const string DOMAIN_DICTIONARY_ID = "{E3E003B6-C6C8-46CF-A372-B40AAECFD820}";
        public const string EVENT_MESSAGE_SOURCE = "__SOURCE";
        public const string GENERATE_NEW_UNIQUE_ID_TOKEN = "$GenerateNewUniqueId";
        /// <summary>
        /// Sitecore query that selects every descendant of the bucket facets settings folder whose
        /// template ID equals AldevelIDs.FACET_TEMPLATE_ID.
        /// </summary>
        public const string GET_FACET_ITEMS_QUERY = "/sitecore/system/Settings/Buckets/Facets//*[@@Templateid='" + AldevelIDs.FACET_TEMPLATE_ID + "']";
        public const string HIDE_FACET_SECTION_CSS_CLASS = "aldevel-facet-section-hide";
        public const string JS_UI_CULTURE_FILES_EXTENSION = ".js";
        public const string JS_UI_CULTURE_FILES_FOLDER = "/Aldevel/js/cultures/";
        public const string HIVE_JS_UI_CULTURE_FILES_FOLDER = "js/cultures/";
        public const string JS_UI_DEFAULT_LANGUAGE = "en";
        public const string PAGE_HANDLE_NAME = "PageDesigner";

        /// <summary>
        /// Section names are joined with pipes, so splitting on | gives five names here, eight for
        /// SECTIONS_FACET and two for SECTIONS_SORT.
        /// </summary>
        public const string SECTIONS_ALDEVEL_SEARCH = "Results scope|Paging|Infinite scrolling|Layout|"
                                                  + "Advanced";

        public const string SECTIONS_FACET = "Basic Settings|Layout|Values|Computed Field|Breadcrumb|Omnibox|"
                                           + "Search|Advanced Settings";
        public const string SECTIONS_SORT = "Basic Settings|Advanced Settings";
        public const string SYSTEM_CONTEXT = "system";

        #endregion
    }
}
