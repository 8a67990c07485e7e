/*
 * Obsolete value facet contract extending IBaseFacetModel. It adds operator toggling and AND use,
 * sorts, accent handling, injection depth, date and multi-value flags, a lookup field, icons,
 * value captions and JavaScript initialization options.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IFacetModel : IBaseFacetModel
  {
    bool EnableTogglingOperator { get; }
    IEnumerable<string> AvailableSorts { get; }
    bool IgnoreAccents { get; }
    int InjectionDepth { get; }
    bool IsDateField { get; }
    bool IsMultiValueField { get; }
    string LookupField { get; }
    bool ShowIcon { get; }
    string Sort { get; }
    bool UseAnd { get; }
    IDictionary<string, string> FacetValueCaption { get; }
    string GetJavaScriptInitializationOptions();
  }
}
