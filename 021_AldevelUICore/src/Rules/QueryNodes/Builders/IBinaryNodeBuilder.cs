using System.Collections.Generic;

namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    /// <summary>
    /// Represents a class building <see cref="IBinaryNode"/>
    /// </summary>
    public interface IBinaryNodeBuilder
    {
        /// <summary>
        /// Builds a binary node from 2 operands
        /// </summary>
        /// <param name="p_LeftOperand">The left operand</param>
        /// <param name="p_RightOperand">The right operand</param>
        /// <returns>The built binary node</returns>
        IBinaryNode Build(IQueryNode p_LeftOperand, IQueryNode p_RightOperand);

        /// <summary>
        /// Joins binary nodes into an unique binary node hierarchy
        /// </summary>
        /// <param name="p_Nodes">The nodes</param>
        IQueryNode Join(IEnumerable<IQueryNode> p_Nodes);
    }
}
