/*
 * Maps a host string condition onto one field query node: the operator becomes a node operator,
 * and the subclass's string becomes the node value. Contains, starts-with and ends-with all become
 * a wildcard match. The value gets '*' on the open side or sides to tell these three apart.
 */
namespace Aldevel.UI.Core.Rules.Conditions.Wrappers
{
  using Aldevel.UI.Core.Rules.QueryNodes;
  using Aldevel.UI.Core.Rules.QueryNodes.Builders;
  using Aldevel.UI.Core.Strings;
  using Sitecore.Rules;
  using Sitecore.Rules.Conditions;

  /// <summary>
  /// Wraps a host string operator condition: its operator and string value become a field node.
  /// </summary>
  public abstract class StringConditionWrapper<T, TCondition> : FieldConditionWrapper<T, TCondition>
    where T : RuleContext
    where TCondition : StringOperatorCondition<T>
  {
    protected StringConditionWrapper(IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher, TCondition p_Condition)
      : base(p_NodeBuilder, p_LocalizedStringFetcher, p_Condition)
    {
    }

    protected abstract string GetConditionStringValue();

    protected override QueryNodeOperator GetQueryNodeOperator()
    {
      switch (this.Condition.GetOperator())
      {
        case StringConditionOperator.Equals:
          return QueryNodeOperator.ExactMatch;
        case StringConditionOperator.CaseInsensitivelyEquals:
          return QueryNodeOperator.Equal;
        case StringConditionOperator.NotEquals:
        case StringConditionOperator.NotCaseInsensitivelyEquals:
          return QueryNodeOperator.NotEqual;
        case StringConditionOperator.Contains:
        case StringConditionOperator.StartsWith:
        case StringConditionOperator.EndsWith:
          return QueryNodeOperator.WildcardMatch;
        case StringConditionOperator.MatchesRegularExpression:
          return QueryNodeOperator.RegexMatch;
        default:
          return QueryNodeOperator.Unknown;
      }
    }

    protected override object GetQueryNodeValue()
    {
      string value = this.GetConditionStringValue();
      // A null value stays null and gets no wildcards.
      if (value != null)
      {
        StringConditionOperator conditionOperator = this.Condition.GetOperator();
        // For example, "abc" becomes "*abc*" for contains, "*abc" for ends-with and "abc*" for
        // starts-with. Other operators keep the value unchanged, and any '*' already in the value
        // is not escaped.
        if (conditionOperator == StringConditionOperator.Contains || conditionOperator == StringConditionOperator.EndsWith)
        {
          value = "*" + value;
        }
        if (conditionOperator == StringConditionOperator.Contains || conditionOperator == StringConditionOperator.StartsWith)
        {
          value += "*";
        }
      }
      return value;
    }
  }
}
