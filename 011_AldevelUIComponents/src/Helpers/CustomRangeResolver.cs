/*
 * Turns each range item into a CustomRangeValue by reading its start, end, label and end-inclusive
 * fields. Dates are reformatted, while numeric values pass through as stored text. A null item
 * list yields an empty list, and ToList reads every item once, at call time.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Items;
using Aldevel.UI.Components.ModelProperties.Facets;
using Aldevel.UI.Core;
using Sitecore;

namespace Aldevel.UI.Components.Helpers
{
  /// <summary>
  /// Builds the custom ranges of a range facet from its range items.
  /// </summary>
  public class CustomRangeResolver : ICustomRangeResolver
  {
    public IEnumerable<CustomRangeValue> GetCustomDateRangeValues(IEnumerable<IItem> p_Items, string p_DateFormat)
    {
      return (p_Items ?? Enumerable.Empty<IItem>()).Select(item => {
        // The stored ISO value is parsed and then written as yyyy-MM-ddTHH:mm:ss.000Z, where
        // milliseconds are always 000 and Z is literal text rather than a time zone conversion.
        var start = DateUtil.IsoDateToDateTime(item.GetFieldValue(CustomRangeConstants.FACET_RANGE_START));
        var end = DateUtil.IsoDateToDateTime(item.GetFieldValue(CustomRangeConstants.FACET_RANGE_END));
        var label = item.GetFieldValue(CustomRangeConstants.FACET_RANGE_LABEL);
        // When the label is empty, one is built from both dates in the caller's format; for
        // example, dd/MM/yyyy gives "01/02/2020 - 31/12/2020".
        return CreateValue(item, start.ToString("yyyy-MM-ddTHH:mm:ss.000Z"), end.ToString("yyyy-MM-ddTHH:mm:ss.000Z"),
          string.IsNullOrEmpty(label) ? start.ToString(p_DateFormat) + " - " + end.ToString(p_DateFormat) : label);
      }).ToList();
    }

    public IEnumerable<CustomRangeValue> GetCustomNumericRangeValues(IEnumerable<IItem> p_Items)
    {
      return (p_Items ?? Enumerable.Empty<IItem>()).Select(item => CreateValue(item, item.GetFieldValue(CustomRangeConstants.FACET_RANGE_START),
        item.GetFieldValue(CustomRangeConstants.FACET_RANGE_END), item.GetFieldValue(CustomRangeConstants.FACET_RANGE_LABEL))).ToList();
    }

    private static CustomRangeValue CreateValue(IItem p_Item, string p_Start, string p_End, string p_Label)
    {
      // EndInclusive is true only when the field holds exactly "1"; an empty value or any other
      // text gives false.
      return new CustomRangeValue {
        Start = p_Start,
        End = p_End,
        Label = p_Label,
        EndInclusive = p_Item.GetFieldValue(CustomRangeConstants.FACET_RANGE_END_INCLUSIVE) == "1"
      };
    }
  }
}
