/*
 * Binary query node tagged "and". The optimizer treats true as its identity and false as
 * absorbing.
 */
namespace Aldevel.UI.Core.Rules.QueryNodes {
    public class AndNode : BinaryNode {
        #region Constructors

        public AndNode(IQueryNode p_LeftNode, IQueryNode p_RightNode) : base("and", p_LeftNode, p_RightNode) {
        }

        #endregion Constructors
    }
}
