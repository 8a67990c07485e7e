/*
 * Unary query node tagged "not"; the optimizer inverts its constant operands.
 */
namespace Aldevel.UI.Core.Rules.QueryNodes
{
    public class NotNode : UnaryNode
    {
        #region Constructors

        public NotNode(IQueryNode p_Operand) : base("not", p_Operand)
        {
        }

        #endregion Constructors
    }
}
