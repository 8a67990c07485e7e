/*
 * Turns the host template condition into a query node on the AllTemplates field. An item matches
 * when the chosen template is one of its templates, inherited ones included.
 */
namespace Aldevel.UI.Core.Rules.Conditions.Wrappers.Items
{
  using Aldevel.UI.Core.Rules.QueryNodes;
  using Aldevel.UI.Core.Rules.QueryNodes.Builders;
  using Aldevel.UI.Core.Strings;
  using Sitecore.Rules;
  using Sitecore.Rules.Conditions.ItemConditions;

  /// <summary>
  /// Matches the items whose templates, inherited ones included, hold the chosen template.
  /// </summary>
  public class WhenTemplateIsWrapper<T> : FieldConditionWrapper<T, WhenTemplateIs<T>> where T : RuleContext
  {
    internal WhenTemplateIsWrapper(IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher, WhenTemplateIs<T> p_Condition)
      : base(p_NodeBuilder, p_LocalizedStringFetcher, p_Condition)
    {
    }

    protected override string GetQueryNodeFieldName()
    {
      return "AllTemplates";
    }

    protected override QueryNodeOperator GetQueryNodeOperator()
    {
      // The node uses Equal rather than ExactMatch, the same operator that the string wrapper uses
      // for case-insensitive equality.
      return QueryNodeOperator.Equal;
    }

    protected override object GetQueryNodeValue()
    {
      // The template ID is written as 32 hexadecimal digits, with no dashes or braces; when no
      // template is chosen the value is null.
      return this.Condition.TemplateId == null ? null : this.Condition.TemplateId.Guid.ToString("N");
    }
  }
}
