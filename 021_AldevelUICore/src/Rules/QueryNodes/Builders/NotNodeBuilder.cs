/*
 * Wraps one non-null operand in a NotNode; the optimizer later folds not(true) to false and
 * not(false) to true.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    public class NotNodeBuilder : INotNodeBuilder
    {
        #region Methods

        public IUnaryNode Build(IQueryNode p_Operand)
        {
            Precondition.NotNull(p_Operand, () => p_Operand);
            return new NotNode(p_Operand);
        }

        #endregion Methods
    }
}
