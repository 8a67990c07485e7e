using Aldevel.Framework.CNL;
using Sitecore.ContentSearch.Linq.Helpers;
using Sitecore.ContentSearch.Linq.Nodes;

namespace Aldevel.SearchProvider.LinqBase.Helper
{
  /// <summary>
  /// Passes every call on to Sitecore's static QueryHelper so the mapper can take IQueryHelper and
  /// be tested against a mock.
  /// </summary>
  public class QueryHelperWrapper: IQueryHelper
  {
    /// <summary>
    /// Gets the field node from a binary search.
    /// </summary>
    /// <param name="p_BinaryNode">The search node.</param>
    /// <returns>A reference to the Field </returns>
    public FieldNode GetFieldNode(BinaryNode p_BinaryNode)
    {
      // No behaviour of its own; null handling and exceptions come from QueryHelper.
      return QueryHelper.GetFieldNode(p_BinaryNode);
    }

    /// <summary>
    /// Gets the value (of type TValue) from a search node.
    /// </summary>
    /// <typeparam name="TValue">The expected value type.</typeparam>
    /// <param name="p_BinaryNode">The node(s)</param>
    /// <returns>The constant node with the value of right node.</returns>
    public ConstantNode GetValueNode<TValue>(BinaryNode p_BinaryNode)
    {
      // TValue only chooses the type the value is converted to; the node that is returned comes
      // from QueryHelper.
      return QueryHelper.GetValueNode<TValue>(p_BinaryNode);
    }

    /// <summary>
    /// Gets the value of type specified of the specified node.
    /// </summary>
    /// <param name="p_BinaryNode">The node(s).</param>
    /// <param name="p_Type">The expected value type.</param>
    /// <returns>The constant node with the value of the specified type of the right node.</returns>
    public ConstantNode GetValueNode(BinaryNode p_BinaryNode, System.Type p_Type)
    {
      return QueryHelper.GetValueNode(p_BinaryNode, p_Type);
    }

    /// <summary>
    /// Gets the string value of the specified node.
    /// </summary>
    /// <param name="p_Node">The node</param>
    /// <returns>The value of the node.</returns>
    public string GetStringValue(QueryNode p_Node)
    {
      // Each of these members adds no logic, so any change in results must come from QueryHelper.
      return QueryHelper.GetStringValue(p_Node);
    }

    /// <summary>
    /// Determines whether the specified node is a false node.
    /// </summary>
    /// <param name="p_Node">The node.</param>
    /// <returns>
    /// <c>True</c> if the specified node is a false node; otherwise, <c>false</c>.
    /// </returns>
    public bool IsFalseNode(QueryNode p_Node)
    {
      return QueryHelper.IsFalseNode(p_Node);
    }

    /// <summary>
    /// Determines whether the specified node is a true node.
    /// </summary>
    /// <param name="p_Node">The node.</param>
    /// <returns>
    ///   <c>True</c> if the specified node is a true node; otherwise, <c>false</c>.
    /// </returns>
    public bool IsTrueNode(QueryNode p_Node)
    {
      return QueryHelper.IsTrueNode(p_Node);
    }

    /// <summary>
    /// Gets the boolean value of a query node.
    /// </summary>
    /// <param name="p_Node">The node.</param>
    /// <returns>True or False or Null (if not booleany).</returns>
    public bool? GetBooleanValue(QueryNode p_Node)
    {
      // Null means the node carries no boolean value, which is not the same as false.
      return QueryHelper.GetBooleanValue(p_Node);
    }
  }
}
