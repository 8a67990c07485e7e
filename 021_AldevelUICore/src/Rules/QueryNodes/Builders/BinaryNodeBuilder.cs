/*
 * Folds a sequence of query nodes into one tree using the binary node that each subclass's Build
 * creates.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    public abstract class BinaryNodeBuilder : IBinaryNodeBuilder
    {
        #region Methods

        public abstract IBinaryNode Build(IQueryNode p_LeftOperand, IQueryNode p_RightOperand);

        /// <summary>
        /// Returns a TrueNode for an empty sequence and the node itself for a single item.
        /// Otherwise it pairs nodes from the front of the queue and requeues each result, so [a, b,
        /// c] gives Build(c, Build(a, b)).
        /// </summary>
        public IQueryNode Join(IEnumerable<IQueryNode> p_Nodes)
        {
            Precondition.NotNull(p_Nodes, () => p_Nodes);
            var nodes = new Queue<IQueryNode>(p_Nodes);
            if (!nodes.Any())
            {
                return new TrueNode();
            }
            while (nodes.Count > 1)
            {
                var leftOperand = nodes.Dequeue();
                var rightOperand = nodes.Dequeue();
                var node = Build(leftOperand, rightOperand);
                nodes.Enqueue(node);
            }
            return nodes.First();
        }

        #endregion Methods
    }
}
