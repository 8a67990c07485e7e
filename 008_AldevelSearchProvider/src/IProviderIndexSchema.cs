/*
 * Extends the host's index schema with the names of the sort fields and the facet fields.
 */
using System.Collections.Generic;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider
{
  public interface IProviderIndexSchema : ISearchIndexSchema
  {
    IEnumerable<string> SortFieldNames { get; }
    IEnumerable<string> FacetFieldNames { get; }
  }
}
