/*
 * Holds three template GUIDs for range items, the field names of range settings (custom and base
 * range lists, start, end, label, end-inclusive flag) and two further values.
 */
using System;

namespace Aldevel.UI
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class CustomRangeConstants
  {
    public const string CUSTOM_RANGE_TEMPLATE_ID =
      "{54D8C7E3-7999-47D1-B3D2-A4ED8BC17E95}";

    public const string CUSTOM_DATE_RANGE_TEMPLATE_ID =
      "{0B9BE4D3-6858-444F-A485-01DA448004BA}";

    public const string FACET_DISTANCE_RANGE_TEMPLATE_ID =
      "{C00CAF07-98B3-4D00-9D3A-A80B5DC708FA}";

    public const string FACET_CUSTOM_RANGES =
      "FacetCustomRanges";

    public const string FACET_BASE_RANGES =
      "FacetBaseRanges";

    public const string FACET_RANGE_START =
      "RangeStart";

    public const string FACET_RANGE_END =
      "RangeEnd";

    public const string FACET_RANGE_LABEL =
      "RangeLabel";

    public const string FACET_RANGE_END_INCLUSIVE =
      "RangeEndInclusive";

    /// <summary>
    /// "NoRange" and "NoDateRange" are distinct strings, so a check against one does not match the
    /// other.
    /// </summary>
    public const string NO_RANGE =
      "NoRange";

    public const string NO_DATE_RANGE =
      "NoDateRange";
  }
}
