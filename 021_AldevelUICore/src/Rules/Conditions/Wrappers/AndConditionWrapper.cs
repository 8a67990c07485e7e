/*
 * Adapts a Sitecore `AndCondition` to the `IAldevelCondition` contract. Each operand is resolved
 * through the condition factory into its own `IAldevelCondition`, and their query nodes are joined
 * with an And node. Validation walks both operands into one shared report, so nesting recurses
 * through the factory down to the leaf conditions.
 */
namespace Aldevel.UI.Core.Rules.Conditions.Wrappers
{
  using Aldevel.UI.Core.ErrorReports;
  using Aldevel.UI.Core.Rules.QueryNodes;
  using Aldevel.UI.Core.Rules.QueryNodes.Builders;
  using Aldevel.UI.Core.ServiceLocator;
  using Aldevel.UI.Core.Strings;
  using Sitecore.Rules;
  using Sitecore.Rules.Conditions;

  public class AndConditionWrapper<T> : GroupedConditionWrapper<T, AndCondition<T>> where T : RuleContext
  {
    /// <summary>
    /// Not cached: the factory is called again on every access, so `GetQueryNode` and
    /// `ValidateCondition` each resolve fresh operand wrappers.
    /// </summary>
    private IAldevelCondition<T> LeftOperand
    {
      get
      {
        return ConditionFactory.GetCondition(Condition.LeftOperand);
      }
    }

    private IAldevelCondition<T> RightOperand
    {
      get
      {
        return ConditionFactory.GetCondition(Condition.RightOperand);
      }
    }

    /// <summary>
    /// Resolves the factory, node builder and string fetcher from the static service registry. The
    /// internal overload lets callers supply them instead.
    /// </summary>
    public AndConditionWrapper(AndCondition<T> p_Condition)
        : this(
            p_Condition,
            StaticServiceRegistrer.GetService<IAldevelConditionFactory<T>>(),
            StaticServiceRegistrer.GetService<IQueryNodeBuilder>(),
            StaticServiceRegistrer.GetService<ILocalizedStringFetcher>())
    {
    }

    internal AndConditionWrapper(
        AndCondition<T> p_Condition, IAldevelConditionFactory<T> p_ConditionFactory, IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher)
        : base(p_Condition, p_ConditionFactory, p_NodeBuilder, p_LocalizedStringFetcher)
    {
    }

    /// <summary>
    /// Builds a new `AndCondition` from two raw rule conditions before wrapping it.
    /// </summary>
    public AndConditionWrapper(RuleCondition<T> p_LeftOperand, RuleCondition<T> p_RightOperand)
        : this(new AndCondition<T>(p_LeftOperand, p_RightOperand))
    {
    }

    internal AndConditionWrapper(RuleCondition<T> p_LeftOperand, RuleCondition<T> p_RightOperand, IAldevelConditionFactory<T> p_ConditionFactory, IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher)
        : this(new AndCondition<T>(p_LeftOperand, p_RightOperand), p_ConditionFactory, p_NodeBuilder, p_LocalizedStringFetcher)
    {
    }

    public override IQueryNode GetQueryNode(ConditionContext p_Context)
    {
      // The left operand's node is built before the right one's. An operand that produces a void
      // node is still passed to `BuildAndNode`, which decides how to combine it.
      return NodeBuilder.BuildAndNode(LeftOperand.GetQueryNode(p_Context), RightOperand.GetQueryNode(p_Context));
    }

    /// <summary>
    /// Errors from the left operand do not stop validation of the right one, so both sides' errors
    /// land in the same report.
    /// </summary>
    public override void ValidateCondition(IErrorReport p_Report)
    {
      LeftOperand.ValidateCondition(p_Report);
      RightOperand.ValidateCondition(p_Report);
    }
  }
}
