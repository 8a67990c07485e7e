// Stand-in for the host's Sitecore.ContentSearch.Linq.FacetCategory: the values of one facet field.
using System.Collections.Generic;
using System.Linq;

namespace Sitecore.ContentSearch.Linq
{
  public class FacetCategory
  {
    public FacetCategory(string name, IEnumerable<FacetValue> values)
    {
      Name = name;
      Values = values.ToList();
    }

    public string Name { get; private set; }

    public List<FacetValue> Values { get; private set; }
  }
}
