// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.FacetOnNode: query node, the source with a facet asked on a field.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class FacetOnNode : QueryNode
  {
    public FacetOnNode(QueryNode sourceNode, string field, int minimumNumberOfDocuments, IEnumerable<string> filterValues)
    {
      SourceNode = sourceNode;
      Field = field;
      MinimumNumberOfDocuments = minimumNumberOfDocuments;
      FilterValues = filterValues;
    }

    public QueryNode SourceNode { get; private set; }

    public string Field { get; private set; }

    public int MinimumNumberOfDocuments { get; private set; }

    public IEnumerable<string> FilterValues { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.FacetOn;

    public override IEnumerable<QueryNode> SubNodes { get { yield return SourceNode; } }
  }
}
