/*
 * Adapts a Sitecore `NotCondition` by resolving its single operand through the condition factory.
 * The operand's query node is wrapped in a Not node, and validation is passed straight to the
 * operand.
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

  public class NotConditionWrapper<T> : GroupedConditionWrapper<T, NotCondition<T>> where T : RuleContext
  {
    /// <summary>
    /// Resolved through the factory on each access rather than stored.
    /// </summary>
    private IAldevelCondition<T> Operand
    {
      get
      {
        return ConditionFactory.GetCondition(Condition.Operand);
      }
    }

    public NotConditionWrapper(NotCondition<T> p_Condition)
        : this(
            p_Condition,
            StaticServiceRegistrer.GetService<IAldevelConditionFactory<T>>(),
            StaticServiceRegistrer.GetService<IQueryNodeBuilder>(),
            StaticServiceRegistrer.GetService<ILocalizedStringFetcher>())
    {
    }

    internal NotConditionWrapper(NotCondition<T> p_Condition, IAldevelConditionFactory<T> p_ConditionFactory, IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher)
        : base(p_Condition, p_ConditionFactory, p_NodeBuilder, p_LocalizedStringFetcher)
    {
    }

    public override IQueryNode GetQueryNode(ConditionContext p_Context)
    {
      // Whatever the operand yields, including a void node from an invalid field condition, is
      // handed to `BuildNotNode` unchanged.
      return NodeBuilder.BuildNotNode(Operand.GetQueryNode(p_Context));
    }

    public override void ValidateCondition(IErrorReport p_Report)
    {
      // Adds no checks of its own; every error comes from the operand.
      Operand.ValidateCondition(p_Report);
    }
  }
}
