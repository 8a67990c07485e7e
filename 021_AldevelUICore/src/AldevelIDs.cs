/*
 * Template IDs for facet items and search pages; SEARCH_PAGE_TEMPLATE reuses the SitecoreIDs
 * value, so the two names always hold the same ID.
 */
namespace Aldevel.UI.Core
{
    public static class AldevelIDs
    {
        #region Properties

        public const string FACET_TEMPLATE_ID = "{5C125B6D-C481-4C24-B5B9-9A23FE396BF0}";
        public const string SEARCH_PAGE_MVC_TEMPLATE = "{662A73DD-E891-455A-B3B4-B50819FCE205}";
        public const string SEARCH_PAGE_TEMPLATE = SitecoreIDs.Templates.ALDEVEL_SEARCH_PAGE;

        #endregion
    }
}
