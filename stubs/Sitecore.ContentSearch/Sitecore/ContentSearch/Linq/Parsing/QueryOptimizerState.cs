// Stand-in for the host's Sitecore.ContentSearch.Linq.Parsing.QueryOptimizerState: state carried through one optimization.
namespace Sitecore.ContentSearch.Linq.Parsing
{
  public class QueryOptimizerState
  {
  }
}
