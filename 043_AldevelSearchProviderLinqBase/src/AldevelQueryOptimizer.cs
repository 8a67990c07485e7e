using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.LinqBase.Nodes;
using Sitecore.ContentSearch.Linq;
using Sitecore.ContentSearch.Linq.Extensions;
using Sitecore.ContentSearch.Linq.Nodes;
using Sitecore.ContentSearch.Linq.Parsing;

namespace Aldevel.SearchProvider.LinqBase {
  /// <summary>
  /// LINQ to content search query optimizer.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelQueryOptimizer : QueryOptimizer<QueryOptimizerState> {
    /// <summary>
    /// All VisitNode method lookups during dispatch go through this factory.
    /// </summary>
    private readonly IAldevelReflectionFactory m_ReflectionFactory;

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AldevelQueryOptimizer"/> class.
    /// </summary>
    public AldevelQueryOptimizer() {
      m_ReflectionFactory = new AldevelReflectionFactory();
    }

    #endregion

    #region QueryOptimizer<QueryOptimizerState> Members

    /// <summary>
    /// Visits the specified query node.
    /// </summary>
    /// <param name="p_CurrentNode">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected override QueryNode Visit(QueryNode p_CurrentNode, QueryOptimizerState p_State) {
      return Visit(p_CurrentNode, p_State, null);
    }


    /// <summary>
    /// Visits the specified query node.
    /// </summary>
    /// <param name="p_CurrentNode">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <param name="p_ParentNode">The parent query node of the query node to visit.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected QueryNode Visit(QueryNode p_CurrentNode, QueryOptimizerState p_State, QueryNode p_ParentNode) {
      s_Logger.TraceEntering(nameof(Visit));

      QueryNode queryNode = p_CurrentNode;
      // The parameter types use the runtime type of the node and the state. A subclass of a
      // handled node type or of QueryOptimizerState will not match an overload declared for its
      // base type.
      IList<Type> visitNodeMethodParameterTypes = new List<Type> {p_CurrentNode.GetType(), p_State.GetType()};
      IList<object> visitNodeMethodArguments = new List<object> {p_CurrentNode, p_State};

      // Only field nodes get the parent as a third argument, so the lookup targets the
      // three-parameter FieldNode overload. The two-parameter obsolete overload is never reached
      // through this path.
      if (p_CurrentNode is FieldNode) {
        visitNodeMethodParameterTypes.Add(typeof(QueryNode));
        visitNodeMethodArguments.Add(p_ParentNode);
      }

      // VisitNode overloads are picked by reflection on the exact runtime node type, not by C#
      // overload resolution. A node type with no overload taking exactly that type is left
      // unchanged, and its children are not visited either.
      MethodInfo visitNodeMethod = m_ReflectionFactory.GetNonPublicMethod(GetType(), "VisitNode", visitNodeMethodParameterTypes.ToArray());
      if (visitNodeMethod == null) {
        // An unsupported node is logged and passed through as it is, so the optimizer keeps going
        // and never fails on a node type it does not know.
        s_Logger.Warn(string.Format("The query node type '{0}' is not supported in this context.", p_CurrentNode.NodeType));
      } else {
        // Invoke wraps any exception thrown inside a VisitNode overload in a
        // TargetInvocationException, so callers see that wrapper and not the original exception.
        queryNode = (QueryNode) visitNodeMethod.Invoke(this, visitNodeMethodArguments.ToArray());
      }

      s_Logger.TraceExiting(nameof(Visit));
      return queryNode;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Visits the query node of type <see cref="AndNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(AndNode p_Node, QueryOptimizerState p_State) {
      QueryNode leftNode = Visit(p_Node.LeftNode, p_State, p_Node);
      QueryNode rightNode = Visit(p_Node.RightNode, p_State, p_Node);

      // Folding needs both children visited first, because a child can collapse into MatchAll or
      // MatchNone only after its own subtree has been simplified.
      bool? leftBoolValue = GetBoolValue(leftNode);
      bool? rightBoolValue = GetBoolValue(rightNode);

      // Neither side is known, so the AND is rebuilt from the optimized children.
      if (!(leftBoolValue.HasValue || rightBoolValue.HasValue)) {
        return new AndNode(leftNode, rightNode);
      }

      if (leftBoolValue.HasValue && rightBoolValue.HasValue) {
        if (leftBoolValue.Value && rightBoolValue.Value) {
          return new MatchAllNode();
        }

        return new MatchNoneNode();
      }

      // Exactly one side is known. A false side makes the whole AND match nothing, and a true side
      // is dropped so the other side stands alone. For example, "true AND x" gives x.
      if (leftBoolValue.HasValue) {
        if (!leftBoolValue.Value) {
          return new MatchNoneNode();
        }

        return rightNode;
      }

      // Here only the right side is known, because every case with a known left side has already
      // returned.
      if (!rightBoolValue.Value) {
        return new MatchNoneNode();
      }

      return leftNode;
    }

    /// <summary>
    /// Visits the query node of type <see cref="WhereNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(WhereNode p_Node, QueryOptimizerState p_State) {
      QueryNode sourceNode = Visit(p_Node.SourceNode, p_State, p_Node);
      QueryNode predicateNode = Visit(p_Node.PredicateNode, p_State, p_Node);

      // A predicate known to be true leaves only the source, and one known to be false makes the
      // whole Where match nothing. Both checks run before the source checks.
      bool? boolValue = GetBoolValue(predicateNode);
      if (boolValue.HasValue) {
        if (boolValue.Value) {
          return sourceNode;
        }

        return new MatchNoneNode();
      }

      // A source that matches everything adds no restriction, so the predicate alone carries the
      // filter. A source that matches nothing already empties the result.
      if (sourceNode is MatchAllNode) {
        return predicateNode;
      }

      if (sourceNode is MatchNoneNode) {
        return sourceNode;
      }

      return new WhereNode(sourceNode, predicateNode);
    }

    /// <summary>
    /// Visits the query node of type <see cref="ConstantNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(ConstantNode p_Node, QueryOptimizerState p_State) {
      // A constant of a queryable type stands for the unfiltered index root, so it becomes
      // MatchAll and can be folded away by the And and Where rules.
      if (p_Node.Type.IsAssignableTo(typeof(IQueryable))) {
        return new MatchAllNode();
      }

      return new ConstantNode(p_Node.Value, p_Node.Type);
    }

    /// <summary>
    /// Visits the query node of type <see cref="BetweenNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(BetweenNode p_Node, QueryOptimizerState p_State) {
      return new BetweenNode(p_Node.Field, p_Node.From, p_Node.To, p_Node.Inclusion);
    }

    /// <summary>
    /// Visits the query node of type <see cref="AllNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(AllNode p_Node, QueryOptimizerState p_State) {
      QueryNode sourceNode = Visit(p_Node.SourceNode, p_State, p_Node);
      QueryNode predicateNode = Visit(p_Node.PredicateNode, p_State, p_Node);

      // When the predicate already matches everything, the node is rebuilt as it is. Otherwise the
      // predicate is folded into the source through an AND and the predicate slot is set to
      // MatchAll.
      if (predicateNode.NodeType == QueryNodeType.MatchAll) {
        return new AllNode(sourceNode, predicateNode);
      }

      // The new AndNode is visited again so that constant sides introduced by the merge are
      // folded. For example, a MatchAll source merged with predicate p leaves just p.
      return new AllNode(Visit(new AndNode(sourceNode, predicateNode), p_State, p_Node), new MatchAllNode());
    }

    /// <summary>
    /// Visits the query node of type <see cref="AnyNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(AnyNode p_Node, QueryOptimizerState p_State) {
      QueryNode sourceNode = Visit(p_Node.SourceNode, p_State, p_Node);
      QueryNode predicateNode = Visit(p_Node.PredicateNode, p_State, p_Node);

      if (predicateNode.NodeType == QueryNodeType.MatchAll) {
        return new AnyNode(sourceNode, predicateNode);
      }

      return new AnyNode(Visit(new AndNode(sourceNode, predicateNode), p_State, p_Node), new MatchAllNode());
    }

    /// <summary>
    /// Visits the query node of type <see cref="ContainsNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(ContainsNode p_Node, QueryOptimizerState p_State) {
      // A boost on the right operand is lifted so that it wraps the whole comparison. The boost
      // value is then kept both on the inner ContainsNode and on the outer BoostNode.
      if (p_Node.RightNode is BoostNode) {
        BoostNode rightNode = (BoostNode) p_Node.RightNode;
        return new BoostNode(new ContainsNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(rightNode.Operand, p_State, p_Node), rightNode.Boost), rightNode.Boost);
      }

      return new ContainsNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(p_Node.RightNode, p_State, p_Node), p_Node.Boost);
    }

    /// <summary>
    /// Visits the query node of type <see cref="BoostNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(BoostNode p_Node, QueryOptimizerState p_State) {
      // The boost is dropped and only the optimized operand is returned. Boosts survive only when
      // a comparison node has already lifted them.
      return Visit(p_Node.Operand, p_State, p_Node);
    }

    /// <summary>
    /// Visits the query node of type <see cref="CastNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(CastNode p_Node, QueryOptimizerState p_State) {
      return new CastNode(Visit(p_Node.SourceNode, p_State, p_Node), p_Node.TargetType);
    }

    /// <summary>
    /// Visits the query node of type <see cref="CountNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(CountNode p_Node, QueryOptimizerState p_State) {
      QueryNode sourceNode = Visit(p_Node.SourceNode, p_State, p_Node);
      QueryNode predicateNode = Visit(p_Node.PredicateNode, p_State, p_Node);

      // Every operator with a source and a predicate follows the same rule: the predicate moves
      // into the source as an AND, so later stages see a single filter with a MatchAll predicate.
      // IsLongCount is carried over unchanged.
      if (predicateNode.NodeType != QueryNodeType.MatchAll) {
        return new CountNode(Visit(new AndNode(sourceNode, predicateNode), p_State, p_Node), new MatchAllNode(), p_Node.IsLongCount);
      }

      return new CountNode(sourceNode, predicateNode, p_Node.IsLongCount);
    }

    /// <summary>
    /// Visits the query node of type <see cref="AldevelBoostNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(AldevelBoostNode p_Node, QueryOptimizerState p_State) {
      return new AldevelBoostNode(Visit(p_Node.SourceNode, p_State, p_Node), Visit(p_Node.PredicateNode, p_State, p_Node), p_Node.Modifier);
    }

    /// <summary>
    /// Visits the query node of type <see cref="AldevelContainsKeywordNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(AldevelContainsKeywordNode p_Node, QueryOptimizerState p_State) {
      return new AldevelContainsKeywordNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(p_Node.RightNode, p_State, p_Node));
    }

    /// <summary>
    /// Visits the query node of type <see cref="AldevelExactMatchNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(AldevelExactMatchNode p_Node, QueryOptimizerState p_State) {
      return new AldevelExactMatchNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(p_Node.RightNode, p_State, p_Node));
    }

    /// <summary>
    /// Visits the query node of type <see cref="AldevelInNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(AldevelInNode p_Node, QueryOptimizerState p_State) {
      // Only the predicate is optimized. The outer and inner field references are passed through
      // unchanged.
      return new AldevelInNode(p_Node.Outfield, p_Node.Infield, Visit(p_Node.PredicateNode, p_State, p_Node));
    }

    /// <summary>
    /// Visits the query node of type <see cref="AldevelPhoneticNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(AldevelPhoneticNode p_Node, QueryOptimizerState p_State) {
      return new AldevelPhoneticNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(p_Node.RightNode, p_State, p_Node));
    }

    /// <summary>
    /// Visits the query node of type <see cref="ElementAtNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(ElementAtNode p_Node, QueryOptimizerState p_State) {
      return new ElementAtNode(Visit(p_Node.SourceNode, p_State, p_Node), p_Node.Index, p_Node.AllowDefaultValue);
    }

    /// <summary>
    /// Visits the query node of type <see cref="EqualNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(EqualNode p_Node, QueryOptimizerState p_State) {
      // A boost on the right operand is unwrapped and placed around the comparison, so the
      // comparison itself is built from the bare operand.
      if (p_Node.RightNode is BoostNode) {
        BoostNode rightNode = (BoostNode) p_Node.RightNode;
        return new BoostNode(new EqualNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(rightNode.Operand, p_State, p_Node)), rightNode.Boost);
      }

      return new EqualNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(p_Node.RightNode, p_State, p_Node));
    }

    /// <summary>
    /// Visits the query node of type <see cref="FirstNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(FirstNode p_Node, QueryOptimizerState p_State) {
      QueryNode sourceNode = Visit(p_Node.SourceNode, p_State, p_Node);
      QueryNode predicateNode = Visit(p_Node.PredicateNode, p_State, p_Node);

      if (predicateNode.NodeType != QueryNodeType.MatchAll) {
        return new FirstNode(Visit(new AndNode(sourceNode, predicateNode), p_State, p_Node), new MatchAllNode(), p_Node.AllowDefaultValue);
      }

      return new FirstNode(sourceNode, predicateNode, p_Node.AllowDefaultValue);
    }

    /// <summary>
    /// Visits the query node of type <see cref="MinNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(MinNode p_Node, QueryOptimizerState p_State) {
      QueryNode sourceNode = Visit(p_Node.SourceNode, p_State, p_Node);
      QueryNode predicateNode = Visit(p_Node.PredicateNode, p_State, p_Node);

      if (predicateNode.NodeType != QueryNodeType.MatchAll) {
        return new MinNode(Visit(new AndNode(sourceNode, predicateNode), p_State, p_Node), new MatchAllNode(), p_Node.AllowDefaultValue);
      }

      return new MinNode(sourceNode, predicateNode, p_Node.AllowDefaultValue);
    }

    /// <summary>
    /// Visits the query node of type <see cref="MaxNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(MaxNode p_Node, QueryOptimizerState p_State) {
      QueryNode sourceNode = Visit(p_Node.SourceNode, p_State, p_Node);
      QueryNode predicateNode = Visit(p_Node.PredicateNode, p_State, p_Node);

      if (predicateNode.NodeType != QueryNodeType.MatchAll) {
        return new MaxNode(Visit(new AndNode(sourceNode, predicateNode), p_State, p_Node), new MatchAllNode(), p_Node.AllowDefaultValue);
      }

      return new MaxNode(sourceNode, predicateNode, p_Node.AllowDefaultValue);
    }

    /// <summary>
    /// Visits the query node of type <see cref="LastNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(LastNode p_Node, QueryOptimizerState p_State) {
      QueryNode sourceNode = Visit(p_Node.SourceNode, p_State, p_Node);
      QueryNode predicateNode = Visit(p_Node.PredicateNode, p_State, p_Node);

      if (predicateNode.NodeType != QueryNodeType.MatchAll) {
        return new LastNode(Visit(new AndNode(sourceNode, predicateNode), p_State, p_Node), new MatchAllNode(), p_Node.AllowDefaultValue);
      }

      return new LastNode(sourceNode, predicateNode, p_Node.AllowDefaultValue);
    }

    /// <summary>
    /// Visits the query node of type <see cref="NotNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(NotNode p_Node, QueryOptimizerState p_State) {
      QueryNode operand = Visit(p_Node.Operand, p_State, p_Node);

      // The operand is visited first, so its own NOT has already been simplified. A double
      // negation then collapses to the inner operand.
      if (operand.NodeType == QueryNodeType.Not) {
        return ((NotNode) operand).Operand;
      }

      bool? boolValue = GetBoolValue(operand);

      if (!boolValue.HasValue) {
        return new NotNode(operand);
      }

      // A NOT over a known value is flipped into its opposite constant match node. For example,
      // NOT MatchAll gives MatchNone.
      if (boolValue.Value) {
        return new MatchNoneNode();
      }

      return new MatchAllNode();
    }

    /// <summary>
    /// Visits the query node of type <see cref="NotEqualNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(NotEqualNode p_Node, QueryOptimizerState p_State) {
      // Unlike the other comparisons, the right operand is visited with its BoostNode still in
      // place. The BoostNode overload returns the visited operand, so the boost ends up only on
      // the outer wrapper.
      if (p_Node.RightNode is BoostNode) {
        BoostNode rightNode = (BoostNode) p_Node.RightNode;
        return new BoostNode(new NotEqualNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(p_Node.RightNode, p_State, p_Node)), rightNode.Boost);
      }

      return new NotEqualNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(p_Node.RightNode, p_State, p_Node));
    }

    /// <summary>
    /// Visits the query node of type <see cref="OrNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(OrNode p_Node, QueryOptimizerState p_State) {
      QueryNode leftNode = Visit(p_Node.LeftNode, p_State, p_Node);
      QueryNode rightNode = Visit(p_Node.RightNode, p_State, p_Node);

      bool? leftBoolValue = GetBoolValue(leftNode);
      bool? rightBoolValue = GetBoolValue(rightNode);

      // Neither side is known, so the OR is rebuilt from the optimized children.
      if (!(leftBoolValue.HasValue || rightBoolValue.HasValue)) {
        return new OrNode(leftNode, rightNode);
      }

      if (leftBoolValue.HasValue && rightBoolValue.HasValue) {
        if (!(leftBoolValue.Value || rightBoolValue.Value)) {
          return new MatchNoneNode();
        }

        return new MatchAllNode();
      }

      // Exactly one side is known. A true side makes the whole OR match everything, and a false
      // side is dropped so the other side stands alone. For example, "false OR x" gives x.
      if (leftBoolValue.HasValue) {
        return leftBoolValue.Value ? new MatchAllNode() : rightNode;
      }

      return rightBoolValue.Value ? new MatchAllNode() : leftNode;
    }

    /// <summary>
    /// Visits the query node of type <see cref="OrderByNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(OrderByNode p_Node, QueryOptimizerState p_State) {
      return new OrderByNode(Visit(p_Node.SourceNode, p_State, p_Node), p_Node.Field, p_Node.FieldType, p_Node.SortDirection);
    }

    /// <summary>
    /// Visits the query node of type <see cref="SelectNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(SelectNode p_Node, QueryOptimizerState p_State) {
      return new SelectNode(Visit(p_Node.SourceNode, p_State, p_Node), p_Node.Lambda, p_Node.FieldNames);
    }

    /// <summary>
    /// Visits the query node of type <see cref="SingleNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(SingleNode p_Node, QueryOptimizerState p_State) {
      QueryNode sourceNode = Visit(p_Node.SourceNode, p_State, p_Node);
      QueryNode predicateNode = Visit(p_Node.PredicateNode, p_State, p_Node);

      if (predicateNode.NodeType != QueryNodeType.MatchAll) {
        return new SingleNode(Visit(new AndNode(sourceNode, predicateNode), p_State, p_Node), new MatchAllNode(), p_Node.AllowDefaultValue);
      }

      return new SingleNode(sourceNode, predicateNode, p_Node.AllowDefaultValue);
    }

    /// <summary>
    /// Visits the query node of type <see cref="SkipNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(SkipNode p_Node, QueryOptimizerState p_State) {
      return new SkipNode(Visit(p_Node.SourceNode, p_State, p_Node), p_Node.Count);
    }

    /// <summary>
    /// Visits the query node of type <see cref="TakeNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(TakeNode p_Node, QueryOptimizerState p_State) {
      return new TakeNode(Visit(p_Node.SourceNode, p_State, p_Node), p_Node.Count);
    }

    /// <summary>
    /// Visits the query node of type <see cref="FieldNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    [Obsolete("Use \"VisitNode(FieldNode, QueryOptimizerState, QueryNode)\" instead.")]
    protected virtual QueryNode VisitNode(FieldNode p_Node, QueryOptimizerState p_State) {
      return VisitNode(p_Node, p_State, null);
    }

    /// <summary>
    /// Visits the query node of type <see cref="FieldNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <param name="p_ParentNode">The parent query node of the field node.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(FieldNode p_Node, QueryOptimizerState p_State, QueryNode p_ParentNode) {
      // The field is wrapped in an EqualNode against a constant true that has been visited, so the
      // search engine receives an explicit comparison and not a bare field.
      if (IsUnaryBooleanExpression(p_Node, p_ParentNode)) {
        ConstantNode rightNode = new ConstantNode(true, typeof(bool));
        // The visit with this field node as parent goes to the ConstantNode overload and returns a
        // copy of the true constant.
        return new EqualNode(p_Node, Visit(rightNode, p_State, p_Node));
      }

      // The field is copied by key and type only. Any other state on the original node is not
      // carried over.
      return new FieldNode(p_Node.FieldKey, p_Node.FieldType);
    }

    /// <summary>
    /// Visits the query node of type <see cref="FilterNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(FilterNode p_Node, QueryOptimizerState p_State) {
      return new FilterNode(Visit(p_Node.SourceNode, p_State, p_Node), Visit(p_Node.PredicateNode, p_State, p_Node));
    }

    /// <summary>
    /// Visits the query node of type <see cref="GetResultsNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(GetResultsNode p_Node, QueryOptimizerState p_State) {
      return new GetResultsNode(Visit(p_Node.SourceNode, p_State, p_Node), p_Node.Options);
    }

    /// <summary>
    /// Visits the query node of type <see cref="GetFacetsNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(GetFacetsNode p_Node, QueryOptimizerState p_State) {
      return new GetFacetsNode(Visit(p_Node.SourceNode, p_State, p_Node));
    }

    /// <summary>
    /// Visits the query node of type <see cref="FacetOnNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(FacetOnNode p_Node, QueryOptimizerState p_State) {
      return new FacetOnNode(Visit(p_Node.SourceNode, p_State, p_Node), p_Node.Field, p_Node.MinimumNumberOfDocuments, p_Node.FilterValues);
    }

    /// <summary>
    /// Visits the query node of type <see cref="FacetPivotOnNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(FacetPivotOnNode p_Node, QueryOptimizerState p_State) {
      return new FacetPivotOnNode(Visit(p_Node.SourceNode, p_State, p_Node), p_Node.Fields, p_Node.MinimumNumberOfDocuments, p_Node.FilterValues);
    }

    /// <summary>
    /// Visits the query node of type <see cref="NegateNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(NegateNode p_Node, QueryOptimizerState p_State) {
      return new NegateNode(Visit(p_Node.Operand, p_State, p_Node));
    }

    /// <summary>
    /// Visits the query node of type <see cref="GreaterThanNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(GreaterThanNode p_Node, QueryOptimizerState p_State) {
      if (p_Node.RightNode is BoostNode) {
        BoostNode rightNode = (BoostNode) p_Node.RightNode;
        return new BoostNode(new GreaterThanNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(rightNode.Operand, p_State, p_Node)), rightNode.Boost);
      }

      return new GreaterThanNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(p_Node.RightNode, p_State, p_Node));
    }

    /// <summary>
    /// Visits the query node of type <see cref="GreaterThanOrEqualNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(GreaterThanOrEqualNode p_Node, QueryOptimizerState p_State) {
      if (p_Node.RightNode is BoostNode) {
        BoostNode rightNode = (BoostNode) p_Node.RightNode;
        return new BoostNode(new GreaterThanOrEqualNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(rightNode.Operand, p_State, p_Node)), rightNode.Boost);
      }

      return new GreaterThanOrEqualNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(p_Node.RightNode, p_State, p_Node));
    }

    /// <summary>
    /// Visits the query node of type <see cref="LessThanNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(LessThanNode p_Node, QueryOptimizerState p_State) {
      if (p_Node.RightNode is BoostNode) {
        BoostNode rightNode = (BoostNode) p_Node.RightNode;
        return new BoostNode(new LessThanNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(rightNode.Operand, p_State, p_Node)), rightNode.Boost);
      }

      return new LessThanNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(p_Node.RightNode, p_State, p_Node));
    }

    /// <summary>
    /// Visits the query node of type <see cref="LessThanOrEqualNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(LessThanOrEqualNode p_Node, QueryOptimizerState p_State) {
      if (p_Node.RightNode is BoostNode) {
        BoostNode rightNode = (BoostNode) p_Node.RightNode;
        return new BoostNode(new LessThanOrEqualNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(rightNode.Operand, p_State, p_Node)), rightNode.Boost);
      }

      return new LessThanOrEqualNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(p_Node.RightNode, p_State, p_Node));
    }

    /// <summary>
    /// Visits the query node of type <see cref="WildcardMatchNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(WildcardMatchNode p_Node, QueryOptimizerState p_State) {
      return new WildcardMatchNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(p_Node.RightNode, p_State, p_Node), p_Node.Boost);
    }

    /// <summary>
    /// Visits the query node of type <see cref="LikeNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(LikeNode p_Node, QueryOptimizerState p_State) {
      return new LikeNode(Visit(p_Node.LeftNode, p_State, p_Node), Visit(p_Node.RightNode, p_State, p_Node), p_Node.MinimumSimilarity, p_Node.Boost);
    }

    /// <summary>
    /// Visits the query node of type <see cref="MatchAllNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(MatchAllNode p_Node, QueryOptimizerState p_State) {
      return new MatchAllNode();
    }

    /// <summary>
    /// Visits the query node of type <see cref="MatchNoneNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(MatchNoneNode p_Node, QueryOptimizerState p_State) {
      return new MatchNoneNode();
    }

    #region AldevelQueryableEnumerable Nodes Visits

    /// <summary>
    /// Visits the query node of type <see cref="AldevelQueryResultsNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(AldevelQueryResultsNode p_Node, QueryOptimizerState p_State) {
      return new AldevelQueryResultsNode(Visit(p_Node.SourceNode, p_State, p_Node), p_Node.AldevelQueryResultsOptions);
    }


    /// <summary>
    /// Visits the query node of type <see cref="AldevelAdvancedExpressionNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>>
    protected virtual QueryNode VisitNode(AldevelAdvancedExpressionNode p_Node, QueryOptimizerState p_State) {
      return new AldevelAdvancedExpressionNode(Visit(p_Node.SourceNode, p_State, p_Node), Visit(p_Node.ExpressionNode, p_State, p_Node));
    }


    /// <summary>
    /// Visits the query node of type <see cref="AldevelConstantExpressionNode"/>.
    /// </summary>
    /// <param name="p_Node">The query node to visit.</param>
    /// <param name="p_State">The current state of the query optimizer.</param>
    /// <returns>
    /// The result of the visit.
    /// </returns>
    protected virtual QueryNode VisitNode(AldevelConstantExpressionNode p_Node, QueryOptimizerState p_State) {
      return new AldevelConstantExpressionNode(Visit(p_Node.SourceNode, p_State, p_Node), Visit(p_Node.ExpressionNode, p_State, p_Node));
    }

    #endregion
    #endregion

    #region Utilities

    /// <summary>
    /// Maps a node to a known truth value: MatchAll is true, MatchNone is false, and a bool
    /// constant is its value. Any other node returns null, which means "not known at optimization
    /// time".
    /// </summary>
    private bool? GetBoolValue(QueryNode p_Node) {
      if (p_Node.NodeType == QueryNodeType.MatchAll) {
        return true;
      }

      if (p_Node.NodeType == QueryNodeType.MatchNone) {
        return false;
      }

      if (p_Node.NodeType == QueryNodeType.Constant) {
        ConstantNode constantNode = (ConstantNode) p_Node;
        if (constantNode.Type == typeof(bool)) {
          if (constantNode.Value is bool) {
            return (bool?) constantNode.Value;
          }

          // A bool-typed constant whose value is not a bool counts as true only when its text is
          // exactly "1". For example, "1" gives true, while "0" or "true" gives false. A null
          // value here would throw on ToString.
          return constantNode.Value.ToString() == "1";
        }
      }

      return null;
    }

    /// <summary>
    /// A boolean field counts as a condition on its own when it has no parent or fewer than two
    /// real siblings. A bare "x.IsActive" inside Where then becomes "IsActive == true", while
    /// "IsActive == y" keeps the field as an operand.
    /// </summary>
    private bool IsUnaryBooleanExpression(FieldNode p_FieldNode, QueryNode p_ParentNode) {
      return p_FieldNode.FieldType == typeof(bool) && (p_ParentNode == null || GetOnlyValidSubNodes(p_ParentNode).Count() < 2);
    }

    /// <summary>
    /// Constants that stand for an IQueryable source are not counted. A Where over the query root
    /// plus a bool field therefore still counts as having one real sub node.
    /// </summary>
    private IEnumerable<QueryNode> GetOnlyValidSubNodes(QueryNode p_ParentNode) {
      List<QueryNode> subNodes = new List<QueryNode>();
      p_ParentNode.SubNodes.ForEachIfNotNullOrEmpty(subNode => {
        ConstantNode constantSubNode = subNode as ConstantNode;
        if (constantSubNode == null || !constantSubNode.Type.IsAssignableTo(typeof(IQueryable))) {
          subNodes.Add(subNode);
        }
      });
      return subNodes;
    }

    #endregion

    #region Fields

    /// <summary>
    /// The logger is created from the declaring type found by reflection, so it is named after this
    /// class.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    #endregion
  }
}
