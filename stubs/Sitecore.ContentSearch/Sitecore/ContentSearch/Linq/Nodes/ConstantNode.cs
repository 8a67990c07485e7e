// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.ConstantNode: a value known when the query is parsed.
using System;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class ConstantNode : QueryNode
  {
    public ConstantNode(object value, Type type)
    {
      Value = value;
      Type = type;
    }

    public object Value { get; private set; }

    public Type Type { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Constant;

    public override string ToString()
    {
      return "Constant(" + Value + ")";
    }
  }
}
