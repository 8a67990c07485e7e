/*
 * Holds the settings of a facet slider and decides, per output entry, whether a value is passed
 * on. Most properties map a source field straight to an output entry. UnitSign, Separator and
 * GraphSteps go through small value computers declared below; these read DisplayAsPercentEnabled
 * or DisplayGraph from the same model and return null when the feature is off. Start and End go
 * through FacetSliderRangeValueComputer.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Components.ModelProperties.Facets
{
  public class FacetSliderProperties : IModelProperties, IReadableModel, IWritableModel
  {
    private const string DATE_FACET_FIELD_TYPE = "date";

    [SitecoreProperty("FacetFieldType")]
    public string FacetFieldType { get; set; }

    /// <summary>
    /// Same three states as in the general facet model: true for "date" via EqualsIgnoreCase, false
    /// for any other non-empty text, and null when FacetFieldType is null or empty.
    /// </summary>
    [SearchUiProperty(PropertyKey = "date-field")]
    public bool? IsDate
    {
      get
      {
        if (StringUtilities.EqualsIgnoreCase(FacetFieldType, DATE_FACET_FIELD_TYPE))
        {
          return true;
        }
        
        if (!string.IsNullOrEmpty(FacetFieldType))
        {
          return false;
        }

        return null;
      }
    }

    [SitecoreProperty("FacetDateFormat")]
    [SearchUiProperty]
    public string DateFormat { get; set; }

    /// <summary>
    /// Read but not emitted; EnabledOnlyWhenDisplayGraph uses it to gate GraphSteps.
    /// </summary>
    [SitecoreProperty("FacetSliderDisplayGraph")]
    public bool? DisplayGraph { get; set; }

    [SitecoreProperty("FacetSliderDisplayAsPercent")]
    [SearchUiProperty]
    public bool? DisplayAsPercentEnabled { get; set; }

    /// <summary>
    /// Goes out under "display-as-value-unit-sign", and EnabledOnlyWhenDisplayAsValue sets it to
    /// null when percent display is on.
    /// </summary>
    [SitecoreProperty("FacetSliderUnitSign")]
    [SearchUiProperty(PropertyKey = "display-as-value-unit-sign", PropertyValueComputer = typeof(EnabledOnlyWhenDisplayAsValue) )]
    public string UnitSign { get; set; }

    /// <summary>
    /// Bound to two output keys whose computers are opposites. When DisplayAsPercentEnabled is
    /// true, only the percent separator keeps the value and the value separator gets null;
    /// otherwise it is the reverse.
    /// </summary>
    [SitecoreProperty("FacetSliderSeparator")]
    [SearchUiProperty(PropertyKey = "display-as-value-separator", PropertyValueComputer = typeof(EnabledOnlyWhenDisplayAsValue))]
    [SearchUiProperty(PropertyKey = "display-as-percent-separator", PropertyValueComputer = typeof(EnabledOnlyWhenDisplayAsPercent))]
    public string Separator { get; set; }

    [SitecoreProperty("FacetSliderEnd")]
    [SearchUiProperty(PropertyValueComputer = typeof(Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer.FacetSliderRangeValueComputer))]
    public string End { get; set; }

    [SitecoreProperty("FacetSliderExcludeOuterBounds")]
    [SearchUiProperty]
    public bool? ExcludeOuterBounds { get; set; }

    [SitecoreProperty("FacetField")]
    [SearchUiProperty(Prebind = "fieldTranslator", PropertySerializer = typeof(Aldevel.UI.Components.SearchUiProperties.PropertySerializer.FieldNameSerializer))]
    public string Field { get; set; }

    [SitecoreProperty("FacetSliderGraphSteps")]
    [SearchUiProperty(PropertyValueComputer = typeof(EnabledOnlyWhenDisplayGraph))]
    public int? GraphSteps { get; set; }

    [SitecoreProperty("FacetId")]
    [SearchUiProperty]
    public string Id { get; set; }

    [SitecoreProperty("FacetSliderRange")]
    [SearchUiProperty]
    public bool? RangeSlider { get; set; }

    [SitecoreProperty("FacetSliderRounded")]
    [SearchUiProperty]
    public int? Rounded { get; set; }

    [SitecoreProperty("FacetSliderStart")]
    [SearchUiProperty(PropertyValueComputer = typeof(Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer.FacetSliderRangeValueComputer))]
    public string Start { get; set; }

    [SitecoreProperty("FacetSliderNumberOfSteps")]
    [SearchUiProperty]
    public int? Steps { get; set; }

    [SitecoreProperty("FacetTitle")]
    [SearchUiProperty]
    public string Title { get; set; }
  }

  /// <summary>
  /// Passes the value through only when DisplayGraph is true; null or false yields null.
  /// </summary>
  public class EnabledOnlyWhenDisplayGraph : IPropertyValueComputer<FacetSliderProperties>
  {
    public object Compute(object p_CurrentValue, FacetSliderProperties p_CurrentModel)
    {
      if (!p_CurrentModel.DisplayGraph.GetValueOrDefault())
      {
        return null;
      }

      return p_CurrentValue;
    }
  }

  /// <summary>
  /// Passes the value through unless DisplayAsPercentEnabled is true, so a null flag counts as
  /// value display.
  /// </summary>
  public class EnabledOnlyWhenDisplayAsValue : IPropertyValueComputer<FacetSliderProperties>
  {
    public object Compute(object p_CurrentValue, FacetSliderProperties p_CurrentModel)
    {
      if (p_CurrentModel.DisplayAsPercentEnabled.GetValueOrDefault())
      {
        return null;
      }

      return p_CurrentValue;
    }
  }

  /// <summary>
  /// Passes the value through only when DisplayAsPercentEnabled is true; null or false yields null.
  /// </summary>
  public class EnabledOnlyWhenDisplayAsPercent : IPropertyValueComputer<FacetSliderProperties>
  {
    public object Compute(object p_CurrentValue, FacetSliderProperties p_CurrentModel)
    {
      if (!p_CurrentModel.DisplayAsPercentEnabled.GetValueOrDefault())
      {
        return null;
      }

      return p_CurrentValue;
    }
  }
}
