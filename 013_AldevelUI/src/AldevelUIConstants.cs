/*
 * Gathers fixed UI strings: a root-relative analytics REST path, event names, dialog sizes,
 * default date format and facet sort, a facet item query, a CSS class, script path parts and
 * pipe-separated section lists.
 */
using System;

namespace Aldevel.UI
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class AldevelUIConstants
  {
    public const string ALDEVEL_USAGE_ANALYTICS_REST_ENDPOINT =
      "/aldevel/rest/coveoanalytics";

    public const string CHANGE_EVENT =
      "event:change";

    public const string CHECKBOX_CHANGE_EVENT =
      "event:checkboxchange";

    public const string DATASOURCE_TEMPLATE =
      "Datasource Template";

    /// <summary>
    /// Read as a .NET custom format, MM is the month (mm would be minutes) and each / is replaced
    /// by the current culture's date separator unless escaped.
    /// </summary>
    public const string DEFAULT_DATE_FORMAT =
      "yyyy/MM/dd";

    public const string DEFAULT_FACET_SORT =
      "occurrences";

    /// <summary>
    /// Height and width are strings, not numbers, so code needing arithmetic on them must parse
    /// them first.
    /// </summary>
    public const string DIALOG_HEIGHT =
      "480";

    public const string DIALOG_WIDTH =
      "720";

    public const string EVENT_MESSAGE_SOURCE =
      "__SOURCE";

    /// <summary>
    /// The template GUID is written into the query text, so it will not follow a change to
    /// AldevelIDs.FACET_TEMPLATE_ID. The "//" selects descendants at any depth under Facets.
    /// </summary>
    public const string GET_FACET_ITEMS_QUERY =
      "/sitecore/system/Settings/Buckets/Facets//*[@@Templateid='{5C125B6D-C481-4C24-B5B9-9A23FE396BF0}']";

    public const string HIDE_FACET_SECTION_CSS_CLASS =
      "aldevel-facet-section-hide";

    public const string ALDEVEL_SEARCH_PAGE_TEMPLATE_NAME =
      "Aldevel Search Page";

    /// <summary>
    /// Folder, language and extension joined together give "/Aldevel/js/cultures/en.js".
    /// </summary>
    public const string JS_UI_CULTURE_FILES_FOLDER =
      "/Aldevel/js/cultures/";

    public const string JS_UI_CULTURE_FILES_EXTENSION =
      ".js";

    public const string JS_UI_DEFAULT_LANGUAGE =
      "en";

    public const string PAGE_HANDLE_NAME =
      "PageDesigner";

    /// <summary>
    /// Split on '|' only, since entries contain spaces: this gives 5 sections, SECTIONS_SORT gives
    /// 2 and SECTIONS_FACET gives 8.
    /// </summary>
    public const string SECTIONS_ALDEVEL_SEARCH =
      "Results scope|Paging|Infinite scrolling|Layout|Advanced";

    public const string SECTIONS_SORT =
      "Basic Settings|Advanced Settings";

    public const string SECTIONS_FACET =
      "Basic Settings|Layout|Values|Computed Field|Breadcrumb|Omnibox|Search|Advanced Settings";

    public const string SYSTEM_CONTEXT =
      "system";
  }
}
