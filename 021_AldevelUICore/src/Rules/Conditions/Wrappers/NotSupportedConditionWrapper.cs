/*
 * Fallback wrapper for a rule condition that has no query translation. It always yields a false
 * node for queries and always reports one error during validation, so a rule containing it can
 * never validate cleanly.
 */
namespace Aldevel.UI.Core.Rules.Conditions.Wrappers
{
  using System.Linq.Expressions;

  using Aldevel.Framework.CNL;
  using Aldevel.UI.Core.ErrorReports;
  using Aldevel.UI.Core.Rules.QueryNodes;
  using Aldevel.UI.Core.Rules.QueryNodes.Builders;
  using Aldevel.UI.Core.ServiceLocator;
  using Aldevel.UI.Core.Strings;
  using Sitecore.Rules;
  using Sitecore.Rules.Conditions;

  public class NotSupportedConditionWrapper<T> : ConditionWrapper<T, RuleCondition<T>> where T : RuleContext
  {
    /// <summary>
    /// Holds the same string fetcher that is passed to the base constructor, kept here for the
    /// error label.
    /// </summary>
    private readonly ILocalizedStringFetcher m_Labels;

    public NotSupportedConditionWrapper(RuleCondition<T> p_Condition)
      : this(
        StaticServiceRegistrer.GetService<IQueryNodeBuilder>(),
        StaticServiceRegistrer.GetService<ILocalizedStringFetcher>(), 
        p_Condition)
    {
    }

    internal NotSupportedConditionWrapper(IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher, RuleCondition<T> p_Condition)
        : base(p_NodeBuilder, p_LocalizedStringFetcher, p_Condition)
    {
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);

      m_Labels = p_LocalizedStringFetcher;
    }

    public override IQueryNode GetQueryNode(ConditionContext p_Context)
    {
      // Yields a false node rather than the void node that invalid field conditions produce, and
      // it does so without inspecting the wrapped condition.
      return NodeBuilder.BuildFalseNode();
    }

    public override void ValidateCondition(IErrorReport p_Report)
    {
      Precondition.NotNull(p_Report, () => p_Report);

      // Adds exactly one error on every call, whatever the wrapped condition holds.
      p_Report.AddError(m_Labels["The rule condition is not supported"]);
    }
  }
}
