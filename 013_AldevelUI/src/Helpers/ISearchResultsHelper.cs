/*
 * Obsolete helper that gets search result items for a search model, and tries to read a named
 * field value from one result.
 */
using System;
using System.Collections.Generic;
using Aldevel.UI.Mvc.Models;
using Sitecore.ContentSearch.SearchTypes;

namespace Aldevel.UI.Helpers
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface ISearchResultsHelper
  {
    IEnumerable<SearchResultItem> GetSearchResults(ISearchBaseModel p_SearchModel);
    string TryGetFieldValue(SearchResultItem p_Result, string p_FieldName);
  }
}
