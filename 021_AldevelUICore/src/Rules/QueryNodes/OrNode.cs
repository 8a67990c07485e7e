/*
 * Binary query node tagged "or"; optimization drops false operands and collapses the node to true
 * when an operand is true.
 */
namespace Aldevel.UI.Core.Rules.QueryNodes {
    public class OrNode : BinaryNode {
        #region Constructors

        public OrNode(IQueryNode p_LeftNode, IQueryNode p_RightNode) : base("or", p_LeftNode, p_RightNode) {
        }

        #endregion Constructors
    }
}
