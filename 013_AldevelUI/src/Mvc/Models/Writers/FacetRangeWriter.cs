using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Sitecore;

namespace Aldevel.UI.Mvc.Models.Writers
{
  /// <summary>
  /// Additional writer to serialize facet ranges.
  /// </summary>
  /// <obsolete>This class will be removed in version 5 of Aldevel for Sitecore.</obsolete>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class FacetRangeWriter
  {
    private readonly ISitecoreContext m_SitecoreContext;
    /// <summary>
    /// Written by AddCustomDateRange and read by GetLabel. Generated labels therefore use the
    /// format from the most recent date call on this instance.
    /// </summary>
    private string m_DateFormat;

    /// <summary>
    /// Initializes a new instance of the <see cref="FacetRangeWriter" /> class.
    /// </summary>
    /// <param name="p_SitecoreContext">The sitecore context.</param>
    public FacetRangeWriter(
      ISitecoreContext p_SitecoreContext)
    {
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

      m_SitecoreContext = p_SitecoreContext;
      m_DateFormat = "";
    }

    /// <summary>
    /// Adds the custom range.
    /// </summary>
    /// <param name="p_Item">The item containing the information.</param>
    /// <param name="p_IsDate">if set to <c>true</c> [p_ is date].</param>
    /// <returns>
    /// A dictionary containing the custom range.
    /// </returns>
    public IDictionary<string, object> AddCustomRange(IItem p_Item, bool p_IsDate)
    {
      Precondition.NotNull(p_Item, () => p_Item);

      // Pipe-separated item ids. Ids not found in the current database are skipped, and the rest
      // keep their order.
      var baseRangeItemIds = StringUtilities.SplitPipeSeparatedString(p_Item.GetFieldValue("FacetBaseRanges"));
      var facetBaseRanges = new List<object>();

      if (baseRangeItemIds.Any())
      {
        foreach (string r in baseRangeItemIds)
        {
          var item = m_SitecoreContext.GetCurrentDatabase().GetItem(r);
          if (item != null)
          {
            facetBaseRanges.Add(AddBaseRange(item, p_IsDate));
          }
        }
      }

      // The "ranges" key is always present. It holds an empty list when nothing resolved.
      var facetRange = new Dictionary<string, object>();
      facetRange.Add("ranges", facetBaseRanges);

      return facetRange;
    }

    /// <summary>
    /// Adds the custom date range.
    /// </summary>
    /// <param name="p_Instance">The instance.</param>
    /// <param name="p_DateFormat">The date format.</param>
    /// <returns>
    /// A dictionary containing the custom date range.
    /// </returns>
    public IDictionary<string, object> AddCustomDateRange(IFacetRangeModel p_Instance, string p_DateFormat)
    {
      Precondition.NotNull(p_Instance, () => p_Instance);
      Precondition.NotEmpty(p_DateFormat, () => p_DateFormat);

      IDictionary<string, object> facetRange = new Dictionary<string, object>();

      IItem customItem = null;
      // Must be set before AddCustomRange runs so that generated labels use this format.
      m_DateFormat = p_DateFormat;

      // "NoDateRange" marks the absence of custom ranges, so no item lookup is made.
      if (!string.Equals(p_Instance.CustomRanges, "NoDateRange"))
      {
        customItem = m_SitecoreContext.GetCurrentDatabase().GetItem(p_Instance.CustomRanges);
      }

      if (IsFacetRangeSet(customItem))
      {
        facetRange = AddCustomRange(customItem, true);
      }

      // The caption is added only when no custom range dictionary was produced.
      if (!facetRange.Any())
      {
        facetRange.Add("valueCaption", p_Instance.DateFormat);
      }

      return facetRange;
    }

    /// <summary>
    /// Merges a dictionary into another.
    /// </summary>
    /// <param name="p_Destination">The destination.</param>
    /// <param name="p_ValuesToAdd">The values to add.</param>
    public void Merge(ref IDictionary<string, object> p_Destination, IDictionary<string, object> p_ValuesToAdd)
    {
      // Keys already in the destination are overwritten by the incoming values.
      Precondition.NotNull(p_ValuesToAdd, () => p_ValuesToAdd);

      foreach (var item in p_ValuesToAdd)
      {
        p_Destination[item.Key] = item.Value;
      }
    }

    /// <summary>
    /// Determines whether [is facet range set] [the specified item].
    /// </summary>
    /// <param name="p_Item">The p_ item.</param>
    /// <returns>
    ///   <c>true</c> if [is facet range set] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    public bool IsFacetRangeSet(IItem p_Item)
    {
      return p_Item != null && !string.IsNullOrEmpty(p_Item.GetFieldValue("FacetBaseRanges"));
    }

    /// <summary>
    /// Adds the base range.
    /// </summary>
    /// <param name="p_Item">The item.</param>
    /// <param name="p_IsDate">if set to <c>true</c> [p_ is date].</param>
    /// <returns>
    /// The base range.
    /// </returns>
    private object AddBaseRange(IItem p_Item, bool p_IsDate)
    {
      return new
      {
        start = (p_IsDate) ? FormatDate(p_Item.GetFieldValue("RangeStart")) : p_Item.GetFieldValue("RangeStart"),
        end = p_IsDate ? FormatDate(p_Item.GetFieldValue("RangeEnd")) : p_Item.GetFieldValue("RangeEnd"),
        label = GetLabel(p_Item, p_IsDate),
        endInclusive = string.Equals(p_Item.GetFieldValue("RangeEndInclusive"), "1")
      };
    }

    private string FormatDate(string p_Date)
    {
      // Milliseconds are always written as ".000", and "Z" is a literal, not a conversion to UTC.
      return DateUtil.IsoDateToDateTime(p_Date).ToString("yyyy-MM-ddTHH:mm:ss.000Z");
    }

    private string GetLabel(IItem p_Item, bool p_IsDate)
    {
      var value = p_Item.GetFieldValue("RangeLabel");

      // Only date ranges get a generated label, built as start and end joined by " - " in the
      // stored date format. Numeric ranges keep the label as is, even when it is empty.
      if (p_IsDate && string.IsNullOrEmpty(value))
      {
        var start = p_Item.GetFieldValue("RangeStart");
        var end = p_Item.GetFieldValue("RangeEnd");
        var startDate = DateUtil.IsoDateToDateTime(start);
        var endDate = DateUtil.IsoDateToDateTime(end);

        return startDate.ToString(m_DateFormat) + " - " + endDate.ToString(m_DateFormat);
      }

      return value;
    }
  }
}
