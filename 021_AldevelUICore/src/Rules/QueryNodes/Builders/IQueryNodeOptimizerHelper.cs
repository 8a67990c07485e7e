namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    /// <summary>
    /// Represents a class helping on a QueryNode optimization process
    /// </summary>
    public interface IQueryNodeOptimizerHelper
    {
        /// <summary>
        /// Optimizes a binary node containing one or two VOID operand(s)
        /// </summary>
        /// <param name="p_Node">The node</param>
        /// <returns>The optimized node</returns>
        IQueryNode OptimizeBinaryVoidOperands(IBinaryNode p_Node);

        /// <summary>
        /// Optimizes a binary "AND" node containing FALSE operand(s)
        /// </summary>
        /// <param name="p_Node">The node</param>
        /// <returns>The optimized node</returns>
        IQueryNode OptimizeAndNodeOperands(IBinaryNode p_Node);

        /// <summary>
        /// Optimizes a binary "OR" node containing TRUE operand(s)
        /// </summary>
        /// <param name="p_Node">The node</param>
        /// <returns>The optimized node</returns>
        IQueryNode OptimizeOrNodeOperands(IBinaryNode p_Node);

        /// <summary>
        /// Optimizes a unary node containing a VOID operand
        /// </summary>
        /// <param name="p_Node">The node</param>
        /// <returns>The optimized node</returns>
        IQueryNode OptimizeUnaryVoidOperand(IUnaryNode p_Node);

        /// <summary>
        /// Optimizes a not node containing a TRUE operand
        /// </summary>
        /// <param name="p_Node">The node</param>
        /// <returns>The optimized node</returns>
        IQueryNode OptimizeNotNodeOperand(IUnaryNode p_Node);
    }
}
