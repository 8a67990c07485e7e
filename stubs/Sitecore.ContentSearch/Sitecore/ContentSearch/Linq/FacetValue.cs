// Stand-in for the host's Sitecore.ContentSearch.Linq.FacetValue: one facet value and how many results hold it.
namespace Sitecore.ContentSearch.Linq
{
  public class FacetValue
  {
    public FacetValue(string name, int aggregateCount)
    {
      Name = name;
      AggregateCount = aggregateCount;
    }

    public string Name { get; private set; }

    public int AggregateCount { get; private set; }
  }
}
