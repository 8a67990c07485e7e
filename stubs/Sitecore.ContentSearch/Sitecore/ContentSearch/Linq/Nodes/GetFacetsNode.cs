// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.GetFacetsNode: query node, the facets of the source.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class GetFacetsNode : QueryNode
  {
    public GetFacetsNode(QueryNode sourceNode)
    {
      SourceNode = sourceNode;
    }

    public QueryNode SourceNode { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.GetFacets;

    public override IEnumerable<QueryNode> SubNodes { get { yield return SourceNode; } }
  }
}
