/*
 * Turns the host layout condition into a query node that exactly matches items whose indexed
 * has-layout field holds "1".
 */
namespace Aldevel.UI.Core.Rules.Conditions.Wrappers.Items
{
  using Aldevel.AbstractLayer.FieldManagement;
  using Aldevel.UI.Core.Rules.QueryNodes;
  using Aldevel.UI.Core.Rules.QueryNodes.Builders;
  using Aldevel.UI.Core.Strings;
  using Sitecore.Rules;
  using Sitecore.Rules.Conditions.ItemConditions;

  /// <summary>
  /// Matches the items that have a layout.
  /// </summary>
  public class LayoutConditionWrapper<T> : FieldConditionWrapper<T, LayoutCondition<T>> where T : RuleContext
  {
    internal LayoutConditionWrapper(IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher, LayoutCondition<T> p_Condition)
      : base(p_NodeBuilder, p_LocalizedStringFetcher, p_Condition)
    {
    }

    protected override string GetQueryNodeFieldName()
    {
      // The field name comes from the metadata table, so it follows any change made there to the
      // name of the has-layout field.
      return MetadataNames.s_HasLayout.OriginalFieldName;
    }

    protected override QueryNodeOperator GetQueryNodeOperator()
    {
      return QueryNodeOperator.ExactMatch;
    }

    protected override object GetQueryNodeValue()
    {
      return "1";
    }
  }
}
