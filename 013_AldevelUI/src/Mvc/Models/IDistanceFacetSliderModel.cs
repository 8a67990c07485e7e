/*
 * Obsolete distance slider facet contract. It adds slider start, end and step count, a minimum
 * value toggle, separator and caption, and an optional graph with steps and animation duration. It
 * also supplies JavaScript initialization options.
 */
using System;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IDistanceFacetSliderModel : IBaseFacetModel
  {
    int SliderStart { get; }
    int SliderEnd { get; }
    int NumberOfSteps { get; }
    bool CanSetMinimumValue { get; }
    string Separator { get; }
    bool DisplayGraph { get; }
    int GraphSteps { get; }
    int GraphAnimationDuration { get; }
    string ValueCaption { get; }
    string GetJavaScriptInitializationOptions();
  }
}
