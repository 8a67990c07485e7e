// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.QueryNode: base of the query tree the expression parser builds.
using System.Collections.Generic;
using System.Linq;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public abstract class QueryNode
  {
    public abstract QueryNodeType NodeType { get; }

    public virtual IEnumerable<QueryNode> SubNodes
    {
      get { return Enumerable.Empty<QueryNode>(); }
    }

    public override string ToString()
    {
      return NodeType + "(" + string.Join(", ", SubNodes.Where(node => node != null)) + ")";
    }
  }
}
