// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.FieldNode: an index field (its index name and .NET type).
using System;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class FieldNode : QueryNode
  {
    public FieldNode(string fieldKey, Type fieldType)
    {
      FieldKey = fieldKey;
      FieldType = fieldType;
    }

    public string FieldKey { get; private set; }

    public Type FieldType { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Field;

    public override string ToString()
    {
      return "Field(" + FieldKey + ")";
    }
  }
}
