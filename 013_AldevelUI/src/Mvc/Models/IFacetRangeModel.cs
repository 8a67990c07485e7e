/*
 * Obsolete range facet contract extending IFacetModel with a date format and custom ranges.
 */
using System;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IFacetRangeModel : IFacetModel
  {
    string DateFormat { get;  }
    string CustomRanges { get; }
  }
}
