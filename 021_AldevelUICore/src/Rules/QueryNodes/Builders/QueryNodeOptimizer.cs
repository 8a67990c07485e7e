/*
 * Simplifies a query tree bottom-up: each binary or unary node first has its operands optimized
 * recursively, then the helper removes void operands and folds true and false constants. Operands
 * are replaced in place on the existing nodes, so the input tree itself changes. The returned root
 * may be a different node, such as one of the operands.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Core.ServiceLocator;

namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    public class QueryNodeOptimizer : IQueryNodeOptimizer
    {
        #region Fields

        private readonly IQueryNodeOptimizerHelper m_Helper;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Resolves the helper from the static service registry; the internal constructor lets a
        /// helper be passed in directly.
        /// </summary>
        public QueryNodeOptimizer()
            : this(StaticServiceRegistrer.GetService<IQueryNodeOptimizerHelper>())
        {
        }

        internal QueryNodeOptimizer(IQueryNodeOptimizerHelper p_OptimizerHelper)
        {
            Precondition.NotNull(p_OptimizerHelper, () => p_OptimizerHelper);
            m_Helper = p_OptimizerHelper;
        }

        #endregion Constructors

        #region IQueryNodeOptimizer Members

        /// <summary>
        /// Returns null both for null input and for a result that reduces to a void node, so
        /// callers see null for an empty query.
        /// </summary>
        public IQueryNode Optimize(IQueryNode p_Node)
        {
            IQueryNode optimizedNode = null;
            if (p_Node != null)
            {
                optimizedNode = OptimizeNode(p_Node);
            }
            if (optimizedNode != null && optimizedNode.IsVoid())
            {
                optimizedNode = null;
            }
            return optimizedNode;
        }

        #endregion IQueryNodeOptimizer Members

        #region Methods

        private IQueryNode OptimizeNode(IQueryNode p_Node)
        {
            IQueryNode optimizedNode;
            if (p_Node is IBinaryNode)
            {
                optimizedNode = OptimizeBinaryNode((IBinaryNode) p_Node);
            }
            else if (p_Node is IUnaryNode)
            {
                optimizedNode = OptimizeUnaryNode((IUnaryNode) p_Node);
            }
            else
            {
                optimizedNode = p_Node;
            }
            return optimizedNode;
        }

        private IQueryNode OptimizeBinaryNode(IBinaryNode p_Node)
        {
            p_Node.LeftOperand = OptimizeNode(p_Node.LeftOperand);
            p_Node.RightOperand = OptimizeNode(p_Node.RightOperand);
            // Void removal may return a single operand, which need not be binary. The and/or
            // folding therefore runs only while the result is still a binary node; and(void, x)
            // becomes x and stops here.
            var optimizedNode = m_Helper.OptimizeBinaryVoidOperands(p_Node);
            if (optimizedNode is IBinaryNode)
            {
                if (optimizedNode.IsAnd())
                {
                    optimizedNode = m_Helper.OptimizeAndNodeOperands((IBinaryNode) optimizedNode);
                }
                else if (optimizedNode.IsOr())
                {
                    optimizedNode = m_Helper.OptimizeOrNodeOperands((IBinaryNode) optimizedNode);
                }
            }
            return optimizedNode;
        }

        private IQueryNode OptimizeUnaryNode(IUnaryNode p_Node)
        {
            p_Node.Operand = OptimizeNode(p_Node.Operand);
            var optimizedNode = m_Helper.OptimizeUnaryVoidOperand(p_Node);
            // Example: not(and(true, false)) first reduces its operand to false, then this step
            // replaces the whole node with a new true node.
            if (optimizedNode.IsNot())
            {
                optimizedNode = m_Helper.OptimizeNotNodeOperand((IUnaryNode) optimizedNode);
            }
            return optimizedNode;
        }

        #endregion Methods
    }
}
