/*
 * Normalizes a facet slider's value. When the properties mark the slider as a date, a value that
 * parses as a date is rewritten as year, month and day joined by hyphens. Any other value is
 * returned as it is.
 */
using System;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.ModelProperties.Facets;

namespace Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer
{
  public class FacetSliderRangeValueComputer : IPropertyValueComputer<FacetSliderProperties>
  {
    public const string DATE_FORMAT = "yyyy-MM-dd";

    public object Compute(dynamic p_CurrentValue, FacetSliderProperties p_CurrentProperties)
    {
      // A null IsDate counts as not a date.
      if (p_CurrentValue != null && p_CurrentProperties.IsDate.HasValue && p_CurrentProperties.IsDate.Value)
      {
        return FormatDate(p_CurrentValue);
      }

      return p_CurrentValue;
    }

    /// <summary>
    /// A string that does not parse is returned unchanged, e.g. soon stays soon.
    /// </summary>
    private string FormatDate(string p_CurrentValue)
    {
      DateTime result;
      if (!DateUtilExtensions.TryParseDate(p_CurrentValue, out result))
      {
        return p_CurrentValue;
      }

      return result.ToString(DATE_FORMAT);
    }
  }
}
