namespace Aldevel.UI.Core.Rules.QueryNodes
{
    /// <summary>
    /// Query node with two operands to respect.
    /// </summary>
    public interface IBinaryNode : IQueryNode
    {
        /// <summary>
        /// Gets or sets the left operand.
        /// </summary>
        /// <value>The left operand.</value>
        IQueryNode LeftOperand { get; set; }

        /// <summary>
        /// Gets or sets the right operand.
        /// </summary>
        /// <value>The right operand.</value>
        IQueryNode RightOperand { get; set; }
    }
}
