/*
 * Search box contract on the full search model, adding an id, an ordering flag and the search page
 * URL, name and endpoint options.
 */
using System;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface ISearchboxModel : ISearchModel
  {
    bool KeepOmniboxSuggestionsProvidersDefaultOrdering { get; }

    string SearchboxId { get; }

    string GetSearchPageUrl();

    string GetSearchPageItemName();

    string GetJavaScriptSearchEndpointInitializationOptions();
  }
}
