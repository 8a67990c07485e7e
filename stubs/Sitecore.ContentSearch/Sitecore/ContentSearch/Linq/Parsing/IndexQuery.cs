// Stand-in for the host's Sitecore.ContentSearch.Linq.Parsing.IndexQuery: a parsed LINQ query, the root of its node tree.
using Sitecore.ContentSearch.Linq.Nodes;

namespace Sitecore.ContentSearch.Linq.Parsing
{
  public class IndexQuery
  {
    public IndexQuery(QueryNode rootNode)
    {
      RootNode = rootNode;
    }

    public QueryNode RootNode { get; private set; }

    public override string ToString()
    {
      return RootNode == null ? string.Empty : RootNode.ToString();
    }
  }
}
