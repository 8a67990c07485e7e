/*
 * Type tests for query nodes, each comparing the node's Type string against the literal that the
 * matching node class reports.
 */
namespace Aldevel.UI.Core.Rules.QueryNodes
{
    public static class QueryNodeExtensions
    {
        #region Methods

        public static bool IsAnd(this IQueryNode p_Node)
        {
            return IsNodeType(p_Node, "and");
        }

        public static bool IsFalse(this IQueryNode p_Node)
        {
            return IsNodeType(p_Node, "false");
        }

        public static bool IsField(this IQueryNode p_Node)
        {
            return IsNodeType(p_Node, "field");
        }

        public static bool IsNot(this IQueryNode p_Node)
        {
            return IsNodeType(p_Node, "not");
        }

        public static bool IsOr(this IQueryNode p_Node)
        {
            return IsNodeType(p_Node, "or");
        }

        public static bool IsTrue(this IQueryNode p_Node)
        {
            return IsNodeType(p_Node, "true");
        }

        public static bool IsVoid(this IQueryNode p_Node)
        {
            return IsNodeType(p_Node, "void");
        }

        /// <summary>
        /// A null node matches no type, and the comparison is ordinal and case-sensitive. These
        /// literals must therefore stay identical to the Type values of AndNode, FalseNode,
        /// FieldNode, NotNode, OrNode, TrueNode and VoidNode.
        /// </summary>
        private static bool IsNodeType(IQueryNode p_Node, string p_ExpectedType)
        {
            return p_Node != null && p_Node.Type == p_ExpectedType;
        }

        #endregion Methods
    }
}
