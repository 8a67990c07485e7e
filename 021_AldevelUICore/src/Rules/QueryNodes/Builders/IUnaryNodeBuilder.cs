namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    /// <summary>
    /// Represents a class building <see cref="IUnaryNode"/>
    /// </summary>
    public interface IUnaryNodeBuilder
    {
        /// <summary>
        /// Builds a unary node from an operand
        /// </summary>
        /// <param name="p_Operand">The operand</param>
        /// <returns>The built unary node</returns>
        IUnaryNode Build(IQueryNode p_Operand);
    }
}
