/*
 * Template IDs for custom date and numeric range items, plus the names read from them: the base
 * ranges, each range's start, end, end-inclusive flag and label, and the two no-range markers.
 */
namespace Aldevel.UI.Core
{
    public static class CustomRangeConstants
    {
        #region Constants

        public const string CUSTOM_DATE_RANGE_TEMPLATE_ID = "{2F39EE42-07A6-45C0-B633-C8BD363E457E}";
        public const string CUSTOM_NUMERIC_RANGE_TEMPLATE_ID = "{E37A3A80-4CA3-478A-8499-15ABE5FC1862}";
        public const string FACET_BASE_RANGES = "FacetBaseRanges";
        public const string FACET_RANGE_END = "RangeEnd";
        public const string FACET_RANGE_END_INCLUSIVE = "RangeEndInclusive";
        public const string FACET_RANGE_LABEL = "RangeLabel";
        public const string FACET_RANGE_START = "RangeStart";
        public const string NO_DATE_RANGE = "NoDateRange";
        public const string NO_RANGE = "NoRange";

        #endregion
    }
}
