namespace Aldevel.UI.Core.Rules.QueryNodes
{
    /// <summary>
    /// Query node with only one operand.
    /// </summary>
    public interface IUnaryNode : IQueryNode
    {
        /// <summary>
        /// Gets or sets the operand.
        /// </summary>
        /// <value>The operand.</value>
        IQueryNode Operand { get; set; }
    }
}
