using Sitecore.ContentSearch.Linq.Nodes;

namespace Aldevel.SearchProvider.LinqBase.Helper
{
  /// <summary>
  /// Provides a helper class used by the <see cref="IQueryMapper"/>
  /// </summary>
  public interface IQueryHelper
  {
    /// <summary>
    /// Gets the field node from a binary search.
    /// </summary>
    FieldNode GetFieldNode(BinaryNode p_BinaryNode);

    /// <summary>
    /// Gets the value (of type TValue) from a search node.
    /// </summary>
    ConstantNode GetValueNode<TValue>(BinaryNode p_BinaryNode);

    /// <summary>
    /// Gets the value of type specified of the specified node.
    /// </summary>
    ConstantNode GetValueNode(BinaryNode p_BinaryNode, System.Type p_Type);

    /// <summary>
    /// Gets the string value of the specified node.
    /// </summary>
    string GetStringValue(QueryNode p_Node);

    /// <summary>
    /// Determines whether the specified node is a false node.
    /// </summary>
    bool IsFalseNode(QueryNode p_Node);

    /// <summary>
    /// Determines whether the specified node is a true node.
    /// </summary>
    bool IsTrueNode(QueryNode p_Node);

    /// <summary>
    /// Gets the boolean value of a query node.
    /// </summary>
    bool? GetBooleanValue(QueryNode p_Node);
  }
}
