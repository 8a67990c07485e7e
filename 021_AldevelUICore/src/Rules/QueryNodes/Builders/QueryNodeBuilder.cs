namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Aldevel.Framework.CNL;
    using Aldevel.UI.Core.ServiceLocator;

    /// <summary>
    /// Provides a way to instantiate all types of query nodes
    /// </summary>
    public class QueryNodeBuilder : IQueryNodeBuilder
    {
        /// <summary>
        /// The AND node builder.
        /// </summary>
        private readonly IAndNodeBuilder m_AndBuilder;

        /// <summary>
        /// The OR node builder.
        /// </summary>
        private readonly IOrNodeBuilder m_OrBuilder;

        /// <summary>
        /// The field node builder.
        /// </summary>
        private readonly IFieldNodeBuilder m_FieldBuilder;

        /// <summary>
        /// The NOT node builder.
        /// </summary>
        private readonly INotNodeBuilder m_NotBuilder;

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryNodeBuilder"/> class.
        /// </summary>
        public QueryNodeBuilder()
            : this(
                StaticServiceRegistrer.GetService<IAndNodeBuilder>(), 
                StaticServiceRegistrer.GetService<IOrNodeBuilder>(), 
                StaticServiceRegistrer.GetService<IFieldNodeBuilder>(), 
                StaticServiceRegistrer.GetService<INotNodeBuilder>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryNodeBuilder"/> class.
        /// </summary>
        /// <param name="p_AndBuilder">
        /// The AND node builder
        /// </param>
        /// <param name="p_OrBuilder">
        /// The OR node builder
        /// </param>
        /// <param name="p_FieldBuilder">
        /// The field node builder
        /// </param>
        /// <param name="p_NotBuilder">
        /// The NOT node builder
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// If<paramref name="p_AndBuilder"/> is <c>null</c>
        ///   <para>-or-</para>
        ///   If <paramref name="p_OrBuilder"/> is <c>null</c>
        ///   <para>-or-</para>
        ///   If <paramref name="p_FieldBuilder"/> is <c>null</c>
        /// </exception>
        internal QueryNodeBuilder(IAndNodeBuilder p_AndBuilder, 
            IOrNodeBuilder p_OrBuilder, 
            IFieldNodeBuilder p_FieldBuilder, 
            INotNodeBuilder p_NotBuilder)
        {
            // All four builders are required. A null one fails here, at construction, instead of
            // later when a node of that kind is first built.
            Precondition.NotNull(p_AndBuilder, () => p_AndBuilder);
            Precondition.NotNull(p_OrBuilder, () => p_OrBuilder);
            Precondition.NotNull(p_FieldBuilder, () => p_FieldBuilder);
            Precondition.NotNull(p_NotBuilder, () => p_NotBuilder);

            this.m_AndBuilder = p_AndBuilder;
            this.m_OrBuilder = p_OrBuilder;
            this.m_FieldBuilder = p_FieldBuilder;
            this.m_NotBuilder = p_NotBuilder;
        }

        /// <summary>
        /// Builds a field node
        /// </summary>
        /// <param name="p_FieldName">
        /// The field name
        /// </param>
        /// <param name="p_Operator">
        /// The query operator
        /// </param>
        /// <param name="p_Value">
        /// The value of the field.
        /// </param>
        /// <typeparam name="TValue">
        /// The value type
        /// </typeparam>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="p_FieldName"/> is <c>null</c>
        ///   <para>-or-</para>
        ///   If <paramref name="p_Value"/> is <c>null</c>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// If <paramref name="p_FieldName"/> is empty
        /// </exception>
        /// <returns>
        /// The <see cref="IFieldNode"/> instance
        /// </returns>
        public IFieldNode BuildFieldNode<TValue>(string p_FieldName, 
            QueryNodeOperator p_Operator, 
            TValue p_Value)
        {
            // These checks run before delegating, so a name or value they reject never reaches the
            // field builder.
            Precondition.NotEmpty(p_FieldName, () => p_FieldName);
            Precondition.NotNull(p_Value, () => p_Value);

            // TValue is passed through unchanged. The range conditions call this with their
            // DateTime or decimal bounds, and FieldOperatorCondition calls it with an object
            // value.
            return this.m_FieldBuilder.Build(p_FieldName, p_Operator, p_Value);
        }
        
        /// <summary>
        /// Builds a field node with values.
        /// </summary>
        /// <param name="p_FieldName">
        /// The field name.
        /// </param>
        /// <param name="p_Operator">
        /// The query operator.
        /// </param>
        /// <param name="p_Values">
        /// The values of the field.
        /// </param>
        /// <typeparam name="TValue">
        /// The value type.
        /// </typeparam>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="p_FieldName"/> is <c>null</c>
        /// <para>-or-</para>
        /// If <paramref name="p_Values"/> is <c>null</c>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// If <paramref name="p_FieldName"/> is empty
        /// </exception>
        /// <returns>
        /// The <see cref="IFieldNode"/> instance
        /// </returns>
        public IFieldNode BuildFieldNodeWithValues<TValue>(
            string p_FieldName,
            QueryNodeOperator p_Operator,
            IEnumerable<TValue> p_Values)
        {
            Precondition.NotEmpty(p_FieldName, () => p_FieldName);
            Precondition.NotNull(p_Values, () => p_Values);

            // The field builder takes its values as object. Cast<object> boxes value-type elements
            // and is deferred, so p_Values is not enumerated here. An empty sequence passes the
            // checks and is handed on as it is.
            return this.m_FieldBuilder.BuildWithValues(p_FieldName, p_Operator, p_Values.Cast<object>());
        }

        /// <summary>
        /// Builds an AND node with the specified sub nodes.
        /// </summary>
        /// <param name="p_LeftNode">
        /// The left side node of the operator.
        /// </param>
        /// <param name="p_RightNode">
        /// The right side node of the operator.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="p_LeftNode"/> is <c>null</c>
        /// <para>-or-</para>
        /// If <paramref name="p_RightNode"/> is <c>null</c>
        /// </exception>
        /// <returns>
        /// The <see cref="IBinaryNode"/> instance.
        /// </returns>
        public IBinaryNode BuildAndNode(IQueryNode p_LeftNode, IQueryNode p_RightNode)
        {
            // Both sides are required. No neutral operand stands in for a missing side; null is
            // rejected instead.
            Precondition.NotNull(p_LeftNode, () => p_LeftNode);
            Precondition.NotNull(p_RightNode, () => p_RightNode);

            return this.m_AndBuilder.Build(p_LeftNode, p_RightNode);
        }
        
        /// <summary>
        /// Builds an OR node with the specified sub nodes
        /// </summary>
        /// <param name="p_LeftNode">
        /// The left side node of the operator.
        /// </param>
        /// <param name="p_RightNode">
        /// The right side node of the operator.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="p_LeftNode"/> is <c>null</c>
        /// <para>-or-</para>
        /// If <paramref name="p_RightNode"/> is <c>null</c>
        /// </exception>
        /// <returns>
        /// The <see cref="IBinaryNode"/> instance.
        /// </returns>
        public IBinaryNode BuildOrNode(IQueryNode p_LeftNode, IQueryNode p_RightNode)
        {
            // Both sides are required, as for the AND node.
            Precondition.NotNull(p_LeftNode, () => p_LeftNode);
            Precondition.NotNull(p_RightNode, () => p_RightNode);

            return this.m_OrBuilder.Build(p_LeftNode, p_RightNode);
        }

        /// <summary>
        /// Builds a NOT node with the specified sub node.
        /// </summary>
        /// <param name="p_Node">
        /// The node.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="p_Node"/> is <c>null</c>
        /// </exception>
        /// <returns>
        /// The <see cref="IUnaryNode"/> instance.
        /// </returns>
        public IUnaryNode BuildNotNode(IQueryNode p_Node)
        {
            // The NOT builder only receives a non-null node.
            Precondition.NotNull(p_Node, () => p_Node);

            return m_NotBuilder.Build(p_Node);
        }

        /// <summary>
        /// Builds a node that returns <c>true</c>.
        /// </summary>
        /// <returns>
        /// The <see cref="IQueryNode"/> instance.
        /// </returns>
        public IQueryNode BuildTrueNode()
        {
            // Each call returns a new instance; no node is cached or shared between calls.
            return new TrueNode();
        }

        /// <summary>
        /// Builds a node that returns <c>false</c>.
        /// </summary>
        /// <returns>
        /// The <see cref="IQueryNode"/> instance.
        /// </returns>
        public IQueryNode BuildFalseNode()
        {
            return new FalseNode();
        }

        /// <summary>
        /// Builds a node that is voided.
        /// </summary>
        /// <returns>
        /// The <see cref="IQueryNode"/> instance.
        /// </returns>
        public IQueryNode BuildVoidNode()
        {
            // A condition returns this node when its operator ID is unknown or when
            // FieldOperatorCondition fails validation. A bad condition therefore yields a void
            // node rather than an exception.
            return new VoidNode();
        }

        /// <summary>
        /// Joins the specified nodes using the AND operator.
        /// </summary>
        /// <param name="p_Nodes">
        /// The nodes to join.
        /// </param>
        /// <exception cref="ArgumentNullException">If<paramref name="p_Nodes"/> is <c>null</c></exception>
        /// <returns>
        /// The <see cref="IQueryNode"/> instance.
        /// </returns>
        public IQueryNode JoinWithAndNode(IEnumerable<IQueryNode> p_Nodes)
        {
            // Only the sequence itself is checked. Its elements, including any null ones, and an
            // empty sequence go to the AND builder's Join as given.
            Precondition.NotNull(p_Nodes, () => p_Nodes);

            return this.m_AndBuilder.Join(p_Nodes);
        }

        /// <summary>
        /// Joins the specified nodes using the OR operator.
        /// </summary>
        /// <param name="p_Nodes">
        /// The nodes to join.
        /// </param>
        /// <exception cref="ArgumentNullException">If<paramref name="p_Nodes"/> is <c>null</c></exception>
        /// <returns>
        /// The <see cref="IQueryNode"/> instance.
        /// </returns>
        public IQueryNode JoinWithOrNode(IEnumerable<IQueryNode> p_Nodes)
        {
            // Only the sequence itself is checked. Its elements, including any null ones, and an
            // empty sequence go to the OR builder's Join as given.
            Precondition.NotNull(p_Nodes, () => p_Nodes);

            return this.m_OrBuilder.Join(p_Nodes);
        }
    }
}
