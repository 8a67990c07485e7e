/*
 * Builds "or" nodes from two non-null operands. The inherited Join uses it to fold a list of
 * conditions into one disjunction, or into a TrueNode when the list is empty.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    public class OrNodeBuilder : BinaryNodeBuilder, IOrNodeBuilder
    {
        #region Methods

        public override IBinaryNode Build(IQueryNode p_LeftOperand, IQueryNode p_RightOperand)
        {
            Precondition.NotNull(p_LeftOperand, () => p_LeftOperand);
            Precondition.NotNull(p_RightOperand, () => p_RightOperand);
            return new OrNode(p_LeftOperand, p_RightOperand);
        }

        #endregion Methods
    }
}
