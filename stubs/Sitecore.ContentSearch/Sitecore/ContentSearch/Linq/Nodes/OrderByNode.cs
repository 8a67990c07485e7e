// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.OrderByNode: query node, the source sorted on a field.
using System;
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  /// <summary>
  /// Holds a sort as plain data; SubNodes gives only the source, never the field.
  /// </summary>
  public class OrderByNode : QueryNode
  {
    public OrderByNode(QueryNode sourceNode, string field, Type fieldType, SortDirection sortDirection)
    {
      SourceNode = sourceNode;
      Field = field;
      FieldType = fieldType;
      SortDirection = sortDirection;
    }

    public QueryNode SourceNode { get; private set; }

    public string Field { get; private set; }

    public Type FieldType { get; private set; }

    public SortDirection SortDirection { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.OrderBy;

    public override IEnumerable<QueryNode> SubNodes { get { yield return SourceNode; } }
  }
}
