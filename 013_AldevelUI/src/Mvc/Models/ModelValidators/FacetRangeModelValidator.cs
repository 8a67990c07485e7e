/*
 * Checks a facet's custom range setting and adds localized errors to a shared report.
 * ValidateCustomRanges resolves the chosen range item and sends it to the date check if its ID is
 * among the items GetCustomDateRangeItems returns, and to the numeric check otherwise. Both checks
 * read the pipe-separated FacetBaseRanges boundary IDs, compare each boundary's start with its
 * end, and pass the result to ValidateBoundaries. ValidateBoundaries clears m_BoundariesAreValid
 * on failure, which stops the loop.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Renderings;
using Sitecore;
using Aldevel.Framework.Utils;
using Aldevel.UI.Mvc.Models.Resolvers;

namespace Aldevel.UI.Mvc.Models.ModelValidators
{
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class FacetRangeModelValidator
  {
    private readonly ILocalizedStringFetcher m_Labels;

    private readonly ErrorReport m_Report;

    /// <summary>
    /// Cleared by ValidateBoundaries to stop the boundary loop at the first bad boundary. Each
    /// range check sets it back to true on exit, so the next call starts out valid.
    /// </summary>
    private bool m_BoundariesAreValid;

    public FacetRangeModelValidator(ErrorReport p_Report, ILocalizedStringFetcher p_Labels)
    {
      Precondition.NotNull(p_Report, () => p_Report);
      Precondition.NotNull(p_Labels, () => p_Labels);

      m_Report = p_Report;
      m_Labels = p_Labels;
    }
    
    public void ValidateCustomRanges(string p_CustomRanges, IRendering p_BoundRendering, bool p_IsDateField, bool p_AutomaticRangeEnabled)
    {
      Precondition.NotNull(p_BoundRendering, () => p_BoundRendering);

      // An empty value or either sentinel means no custom range is chosen, so an error is needed
      // only when automatic ranges are turned off.
      if (!string.IsNullOrEmpty(p_CustomRanges)
          && !string.Equals(p_CustomRanges, "NoDateRange")
          && !string.Equals(p_CustomRanges, "NoRange"))
      {
        IDatabaseWrapper db = p_BoundRendering.Item.Database;
        IItem rangeItem = db.GetItem(p_CustomRanges);
        if (rangeItem == null)
        {
          m_Report.AddError(m_Labels["Custom Range item does not exists."]);
          return;
        }

        // A range counts as a date range only if its ID matches one of the items found by the
        // template query; every other range is checked as numeric.
        if (GetCustomDateRangeItems(p_BoundRendering).Any(item => Equals(item.ID, rangeItem.ID)))
        {
          ValidateDateRanges(rangeItem, p_BoundRendering, p_IsDateField);
        }
        else
        {
          ValidateNumericalRanges(rangeItem, p_BoundRendering);
        }
      }
      else if (!p_AutomaticRangeEnabled)
      {
        m_Report.AddError(m_Labels["The automatic range feature is not available for the current component. Please select a valid custom range."]);
      }
    }

    public void ValidateNumericalRanges(IItem p_Item, IRendering p_BoundRendering)
    {
      Precondition.NotNull(p_Item, () => p_Item);
      Precondition.NotNull(p_BoundRendering, () => p_BoundRendering);

      IDatabaseWrapper db = p_BoundRendering.Item.Database;
      IEnumerable<string> boundaries = StringUtilities.SplitPipeSeparatedString(p_Item.GetFieldValue("FacetBaseRanges"));

      // Boundary items that fail to load are skipped and report nothing.
      m_BoundariesAreValid = true;

      foreach (string boundaryId in boundaries)
      {
        IItem boundary = db.GetItem(boundaryId);
        if (boundary == null)
        {
          continue;
        }
        int start, end;
        // When parsing fails, TryParse leaves the value at 0, so a boundary with both fields
        // unreadable compares as equal and needs RangeEndInclusive.
        int.TryParse(boundary.GetFieldValue("RangeStart"), out start);
        int.TryParse(boundary.GetFieldValue("RangeEnd"), out end);
        // Gives 1 when start is after end, for example start 10 and end 5.
        int comparison = start.CompareTo(end);

        ValidateBoundaries(boundary, comparison);
        if (!m_BoundariesAreValid)
        {
          break;
        }
      }

      m_BoundariesAreValid = true;
    }

    public void ValidateDateRanges(IItem p_Item, IRendering p_BoundRendering, bool p_IsDateField)
    {
      Precondition.NotNull(p_Item, () => p_Item);
      Precondition.NotNull(p_BoundRendering, () => p_BoundRendering);

      // A date range on a field that is not a date is reported as a mismatch, and its boundaries
      // are not checked.
      if (!p_IsDateField)
      {
        m_Report.AddError(m_Labels["The type of the selected field does not match the type of the selected custom range."]);
        return;
      }

      IDatabaseWrapper db = p_BoundRendering.Item.Database;
      IEnumerable<string> boundaries = StringUtilities.SplitPipeSeparatedString(p_Item.GetFieldValue("FacetBaseRanges"));
      
      foreach (Framework.Items.IItem boundary in boundaries.Select((boundaryId) => db.GetItem(boundaryId)))
      {
        if (boundary == null)
        {
          continue;
        }
        var start = DateUtil.IsoDateToDateTime(boundary.GetFieldValue("RangeStart"));
        var end = DateUtil.IsoDateToDateTime(boundary.GetFieldValue("RangeEnd"));
        int comparison = start.CompareTo(end);

        ValidateBoundaries(boundary, comparison);
        if (!m_BoundariesAreValid)
        {
          break;
        }
      }

      m_BoundariesAreValid = true;
    }

    public void ValidateBoundaries(IItem p_Item, int p_BoundaryComparison)
    {
      Precondition.NotNull(p_Item, () => p_Item);
      Precondition.NotNull(p_BoundaryComparison, () => p_BoundaryComparison);

      // The two checks are separate: 1 means the start is after the end, and 0 means a single
      // value.
      if (p_BoundaryComparison == 1)
      {
        m_Report.AddError(m_Labels["Custom Ranges contains invalid base ranges."] + " " + p_Item.Name);
        m_BoundariesAreValid = false;
      }

      // Equal bounds with an exclusive end match nothing. For example, a start and end of 5 with
      // RangeEndInclusive "0" is reported.
      if (p_BoundaryComparison == 0 && !string.Equals(p_Item.GetFieldValue("RangeEndInclusive"), "1"))
      {
        m_Report.AddError(m_Labels["Custom Range searches on one value while excluding this value from search."] + " " + p_Item.Name);
        m_BoundariesAreValid = false;
      }
    }

    public IEnumerable<IItem> GetCustomDateRangeItems(IRendering p_BoundRendering)
    {
      Precondition.NotNull(p_BoundRendering, () => p_BoundRendering);

      // Searches every item under /Sitecore for one that uses the given template ID.
      return p_BoundRendering.Item.Database.SelectItems("/Sitecore//*[@@TemplateId='{0B9BE4D3-6858-444F-A485-01DA448004BA}']");
    }
  }
}
