using System.Collections.Generic;

namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    /// <summary>
    /// Represents a class building <see cref="IQueryNode"/>
    /// </summary>
    public interface IQueryNodeBuilder
    {
        /// <summary>
        /// Builds a field node
        /// </summary>
        /// <param name="p_FieldName">The field name</param>
        /// <param name="p_Operator">The operator</param>
        /// <param name="p_Value">The value</param>
        /// <returns>The built field node</returns>
        IFieldNode BuildFieldNode<TValue>(string p_FieldName, QueryNodeOperator p_Operator, TValue p_Value);

        /// <summary>
        /// Builds a field node with several values
        /// </summary>
        /// <param name="p_FieldName">The field name</param>
        /// <param name="p_Operator">The operator</param>
        /// <param name="p_Values">The values</param>
        /// <returns>The built field node</returns>
        IFieldNode BuildFieldNodeWithValues<TValue>(string p_FieldName, QueryNodeOperator p_Operator, IEnumerable<TValue> p_Values);

        /// <summary>
        /// Builds a node "AND"
        /// </summary>
        /// <param name="p_LeftNode">The left node</param>
        /// <param name="p_RightNode">The right node</param>
        /// <returns>The built binary node</returns>
        IBinaryNode BuildAndNode(IQueryNode p_LeftNode, IQueryNode p_RightNode);

        /// <summary>
        /// Builds a node "OR"
        /// </summary>
        /// <param name="p_LeftNode">The left node</param>
        /// <param name="p_RightNode">The right node</param>
        /// <returns>The built binary node</returns>
        IBinaryNode BuildOrNode(IQueryNode p_LeftNode, IQueryNode p_RightNode);

        /// <summary>
        /// Builds a node "NOT"
        /// </summary>
        /// <param name="p_Node">The node</param>
        /// <returns>The built unary node</returns>
        IUnaryNode BuildNotNode(IQueryNode p_Node);

        /// <summary>
        /// Builds a node "TRUE"
        /// </summary>
        /// <returns>The built atomic node</returns>
        IQueryNode BuildTrueNode();

        /// <summary>
        /// Builds a node "FALSE"
        /// </summary>
        /// <returns>The built atomic node</returns>
        IQueryNode BuildFalseNode();

        /// <summary>
        /// Builds a node "VOID"
        /// </summary>
        /// <returns>The built atomic node</returns>
        IQueryNode BuildVoidNode();

        /// <summary>
        /// Joins 2 or more query nodes into an "AND" node
        /// </summary>
        /// <param name="p_Nodes">The nodes to join</param>
        /// <returns>The resulting node</returns>
        IQueryNode JoinWithAndNode(IEnumerable<IQueryNode> p_Nodes);

        /// <summary>
        /// Joins 2 or more query nodes into an "OR" node
        /// </summary>
        /// <param name="p_Nodes">The nodes to join</param>
        /// <returns>The resulting node</returns>
        IQueryNode JoinWithOrNode(IEnumerable<IQueryNode> p_Nodes);
    }
}
