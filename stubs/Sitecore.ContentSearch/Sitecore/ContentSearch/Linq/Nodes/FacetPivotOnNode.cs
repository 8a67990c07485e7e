// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.FacetPivotOnNode: query node, the source with a pivot facet asked on several fields.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class FacetPivotOnNode : QueryNode
  {
    public FacetPivotOnNode(QueryNode sourceNode, string[] fields, int minimumNumberOfDocuments, IEnumerable<string> filterValues)
    {
      SourceNode = sourceNode;
      Fields = fields;
      MinimumNumberOfDocuments = minimumNumberOfDocuments;
      FilterValues = filterValues;
    }

    public QueryNode SourceNode { get; private set; }

    public string[] Fields { get; private set; }

    public int MinimumNumberOfDocuments { get; private set; }

    public IEnumerable<string> FilterValues { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.FacetPivotOn;

    public override IEnumerable<QueryNode> SubNodes { get { yield return SourceNode; } }
  }
}
