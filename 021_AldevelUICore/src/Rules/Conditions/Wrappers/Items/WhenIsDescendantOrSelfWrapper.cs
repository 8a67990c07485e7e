/*
 * Turns the host descendant-or-self condition into a query node that looks for the chosen item's
 * short ID in the indexed path field. That field lists an item's ancestors and the item itself, so
 * the chosen item and everything below it match.
 */
namespace Aldevel.UI.Core.Rules.Conditions.Wrappers.Items
{
  using Aldevel.UI.Core.Rules.QueryNodes;
  using Aldevel.UI.Core.Rules.QueryNodes.Builders;
  using Aldevel.UI.Core.Strings;
  using Sitecore.Rules;
  using Sitecore.Rules.Conditions;

  /// <summary>
  /// Matches the chosen item and its descendants through the indexed path.
  /// </summary>
  public class WhenIsDescendantOrSelfWrapper<T> : FieldConditionWrapper<T, WhenIsDescendantOrSelf<T>> where T : RuleContext
  {
    internal WhenIsDescendantOrSelfWrapper(IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher, WhenIsDescendantOrSelf<T> p_Condition)
      : base(p_NodeBuilder, p_LocalizedStringFetcher, p_Condition)
    {
    }

    protected override string GetQueryNodeFieldName()
    {
      return "_path";
    }

    protected override QueryNodeOperator GetQueryNodeOperator()
    {
      return QueryNodeOperator.ExactMatch;
    }

    protected override object GetQueryNodeValue()
    {
      // When no item is chosen the value is null; otherwise the ID is given in the short form that
      // the path field holds.
      return this.Condition.ItemId == null ? null : this.Condition.ItemId.ToShortID().ToString();
    }
  }
}
