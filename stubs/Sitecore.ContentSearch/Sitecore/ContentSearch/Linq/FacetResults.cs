// Stand-in for the host's Sitecore.ContentSearch.Linq.FacetResults: the facets of a query, one category per field.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq
{
  public class FacetResults
  {
    public FacetResults()
    {
      Categories = new List<FacetCategory>();
    }

    public List<FacetCategory> Categories { get; private set; }
  }
}
