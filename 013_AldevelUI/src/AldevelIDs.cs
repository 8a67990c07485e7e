using System;

namespace Aldevel.UI
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class AldevelIDs
  {
    /// <summary>
    /// GET_FACET_ITEMS_QUERY in AldevelUIConstants repeats this GUID literally. A change here has
    /// to be copied there.
    /// </summary>
    public const string FACET_TEMPLATE_ID =
      "{5C125B6D-C481-4C24-B5B9-9A23FE396BF0}";

    /// <summary>
    /// This is the same GUID as SitecoreIDs.Templates.ALDEVEL_SEARCH_PAGE.
    /// </summary>
    public const string SEARCH_PAGE_TEMPLATE =
      "{D0B70D73-C95B-4B8F-B7A6-EBA91CBC8301}";

    public const string SEARCH_PAGE_MVC_TEMPLATE =
      "{662A73DD-E891-455A-B3B4-B50819FCE205}";
  }
}
