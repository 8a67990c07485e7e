/*
 * Obsolete distance range facet contract that adds custom ranges and JavaScript initialization
 * options to the base facet.
 */
using System;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IDistanceFacetRangeModel : IBaseFacetModel
  {
    string CustomRanges { get; }
    string GetJavaScriptInitializationOptions();
  }
}
