/*
 * Builds "and" nodes from two non-null operands; the inherited Join uses this Build to fold a list
 * of conditions into one conjunction.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    public class AndNodeBuilder : BinaryNodeBuilder, IAndNodeBuilder
    {
        #region Methods

        public override IBinaryNode Build(IQueryNode p_LeftOperand, IQueryNode p_RightOperand)
        {
            Precondition.NotNull(p_LeftOperand, () => p_LeftOperand);
            Precondition.NotNull(p_RightOperand, () => p_RightOperand);
            return new AndNode(p_LeftOperand, p_RightOperand);
        }

        #endregion Methods
    }
}
