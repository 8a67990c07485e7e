// Stand-in for the host's Sitecore.ContentSearch.Linq.Parsing.IIndexValueFormatter: the index's value formatter as the LINQ layer holds it; no members are called through it.
namespace Sitecore.ContentSearch.Linq.Parsing
{
  public interface IIndexValueFormatter
  {
  }
}
