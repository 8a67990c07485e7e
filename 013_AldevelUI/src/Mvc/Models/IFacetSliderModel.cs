/*
 * Read-only settings contract for a slider facet, extending IFacetModel with integer bounds,
 * separate DateTime bounds, step and graph counts, and display options such as a unit sign,
 * separator, percent and value caption. Every member is a getter, so how each value is obtained is
 * left to implementers.
 */
using System;
using Aldevel.UI.Helpers;
using Aldevel.UI.Rules;
using Sitecore.Rules;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IFacetSliderModel : IFacetModel
  {
    int SliderStart { get; }

    int SliderEnd { get; }

    DateTime SliderDateStart { get; }

    DateTime SliderDateEnd { get; }

    bool SliderAutoGenerateRange { get; }

    [Obsolete("Use the Aldevel.UI.Mvc.Models.IFacetModel.IsDateField property instead.")]
    bool SliderIsDate { get; }

    string DateFormat { get; }

    bool ExcludeOuterBounds { get; }

    int NumberOfSteps { get; }

    bool CanSetMinimumValue { get; }

    string DisplayAsValueUnitSign { get; }

    /// <summary>
    /// Gets the separator.
    /// </summary>
    string Separator { get; }

    bool DisplayAsPercent { get; }

    bool DisplayGraph { get; }

    int GraphSteps { get; }

    int GraphAnimationDuration { get; }

    string ValueCaption { get; }
  }
}
