/*
 * Supplies the single-step rewrites the query optimizer applies after a node's operands are
 * already optimized. Each method looks only at the immediate operands and returns the node
 * unchanged, one of its operands, or a new constant node from the node builder. Operand types are
 * checked through the extension methods, which treat a null operand as matching no type.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Core.ServiceLocator;

namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    public class QueryNodeOptimizerHelper : IQueryNodeOptimizerHelper
    {
        #region Fields

        private readonly IQueryNodeBuilder m_NodeBuilder;

        #endregion Fields

        #region Constructors

        public QueryNodeOptimizerHelper()
            : this(StaticServiceRegistrer.GetService<IQueryNodeBuilder>())
        {
        }

        internal QueryNodeOptimizerHelper(IQueryNodeBuilder p_NodeBuilder)
        {
            Precondition.NotNull(p_NodeBuilder, () => p_NodeBuilder);
            m_NodeBuilder = p_NodeBuilder;
        }

        #endregion Constructors

        #region IQueryNodeOptimizerHelper Members

        /// <summary>
        /// A void operand drops out and the other one is returned. If both are void, the right one,
        /// itself void, is returned, so voidness propagates upward.
        /// </summary>
        public IQueryNode OptimizeBinaryVoidOperands(IBinaryNode p_Node)
        {
            Precondition.NotNull(p_Node, () => p_Node);

            if (p_Node.LeftOperand.IsVoid())
            {
                return p_Node.RightOperand;
            }
            if (p_Node.RightOperand.IsVoid())
            {
                return p_Node.LeftOperand;
            }
            return p_Node;
        }

        /// <summary>
        /// True is the identity and false absorbs: and(true, x) gives x, and(x, false) gives false.
        /// True is tested before false, so and(true, false) returns the false right operand.
        /// </summary>
        public IQueryNode OptimizeAndNodeOperands(IBinaryNode p_Node)
        {
            Precondition.NotNull(p_Node, () => p_Node);
            IQueryNode optimizedNode = p_Node;
            if (p_Node.LeftOperand.IsTrue())
            {
                optimizedNode = p_Node.RightOperand;
            }
            else if (p_Node.RightOperand.IsTrue())
            {
                optimizedNode = p_Node.LeftOperand;
            }
            else if (p_Node.LeftOperand.IsFalse())
            {
                optimizedNode = p_Node.LeftOperand;
            }
            else if (p_Node.RightOperand.IsFalse())
            {
                optimizedNode = p_Node.RightOperand;
            }
            return optimizedNode;
        }

        /// <summary>
        /// Mirrors the and rules with the roles swapped: true absorbs and false is the identity, so
        /// or(false, x) gives x and or(x, true) gives true.
        /// </summary>
        public IQueryNode OptimizeOrNodeOperands(IBinaryNode p_Node)
        {
            Precondition.NotNull(p_Node, () => p_Node);
            IQueryNode optimizedNode = p_Node;
            if (p_Node.LeftOperand.IsTrue())
            {
                optimizedNode = p_Node.LeftOperand;
            }
            else if (p_Node.RightOperand.IsTrue())
            {
                optimizedNode = p_Node.RightOperand;
            }
            else if (p_Node.LeftOperand.IsFalse())
            {
                optimizedNode = p_Node.RightOperand;
            }
            else if (p_Node.RightOperand.IsFalse())
            {
                optimizedNode = p_Node.LeftOperand;
            }
            return optimizedNode;
        }

        /// <summary>
        /// not(void) becomes the void operand, so the parent can drop it.
        /// </summary>
        public IQueryNode OptimizeUnaryVoidOperand(IUnaryNode p_Node)
        {
            Precondition.NotNull(p_Node, () => p_Node);
            if (p_Node.Operand.IsVoid())
            {
                return p_Node.Operand;
            }
            return p_Node;
        }

        /// <summary>
        /// Builds a fresh constant instead of returning the operand: not(true) gives a false node
        /// and not(false) gives a true node.
        /// </summary>
        public IQueryNode OptimizeNotNodeOperand(IUnaryNode p_Node)
        {
            Precondition.NotNull(p_Node, () => p_Node);
            if (p_Node.Operand.IsTrue())
            {
                return m_NodeBuilder.BuildFalseNode();
            }
            if (p_Node.Operand.IsFalse())
            {
                return m_NodeBuilder.BuildTrueNode();
            }
            return p_Node;
        }

        #endregion IQueryNodeOptimizerHelper Members
    }
}
