/*
 * Adapts Sitecore's built-in item ID condition to the shared string condition wrapper, telling it
 * to query the _id field. GetConditionStringValue turns the condition's value into ShortID form
 * when it parses as an ID. A braced GUID and its ShortID therefore produce the same query value,
 * and anything else passes through as typed.
 */
namespace Aldevel.UI.Core.Rules.Conditions.Wrappers.Items
{
  using Aldevel.UI.Core.Rules.QueryNodes.Builders;
  using Aldevel.UI.Core.ServiceLocator;
  using Aldevel.UI.Core.Strings;
  using Sitecore.Data;
  using Sitecore.Rules;
  using Sitecore.Rules.Conditions.ItemConditions;

  /// <summary>
  /// Wrapper for the <see cref="Sitecore.Rules.Conditions.ItemConditions.ItemIdCondition{TContext}" />
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public class ItemIdConditionWrapper<T> : StringConditionWrapper<T, ItemIdCondition<T>> where T : RuleContext
  {
    public ItemIdConditionWrapper(ItemIdCondition<T> p_Condition)
      : this(StaticServiceRegistrer.GetService<IQueryNodeBuilder>(), StaticServiceRegistrer.GetService<ILocalizedStringFetcher>(), p_Condition)
    {
    }

    internal ItemIdConditionWrapper(IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher, ItemIdCondition<T> p_Condition)
      : base(p_NodeBuilder, p_LocalizedStringFetcher, p_Condition)
    {
    }

    protected override string GetQueryNodeFieldName()
    {
      return "_id";
    }

    protected override string GetConditionStringValue()
    {
      var idAsString = this.Condition.Value;
      ID id;
      // When parsing fails, the raw string is kept instead of raising an error.
      if (ID.TryParse(this.Condition.Value, out id))
      {
        idAsString = id.ToShortID().ToString();
      }

      return idAsString;
    }
  }
}
