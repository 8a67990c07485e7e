// Stand-in for the host's Sitecore.ContentSearch.Linq.SearchResults: what GetResults returns (hits, total count, facets).
using System.Collections.Generic;
using System.Linq;

namespace Sitecore.ContentSearch.Linq
{
  public class SearchResults<TSource>
  {
    public SearchResults(IEnumerable<SearchHit<TSource>> hits, int totalSearchResults, FacetResults facets)
    {
      Hits = hits.ToList();
      TotalSearchResults = totalSearchResults;
      Facets = facets;
    }

    public IEnumerable<SearchHit<TSource>> Hits { get; private set; }

    public int TotalSearchResults { get; private set; }

    public FacetResults Facets { get; private set; }
  }
}
