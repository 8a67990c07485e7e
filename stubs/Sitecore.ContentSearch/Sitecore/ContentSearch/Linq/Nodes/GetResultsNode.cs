// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.GetResultsNode: query node, the matches with their score, total and facets.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class GetResultsNode : QueryNode
  {
    public GetResultsNode(QueryNode sourceNode, GetResultsOptions options = GetResultsOptions.Default)
    {
      SourceNode = sourceNode;
      Options = options;
    }

    public QueryNode SourceNode { get; private set; }

    public GetResultsOptions Options { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.GetResults;

    public override IEnumerable<QueryNode> SubNodes { get { yield return SourceNode; } }
  }
}
