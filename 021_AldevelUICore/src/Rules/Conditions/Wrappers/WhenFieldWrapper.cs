/*
 * Adapts Sitecore's WhenField condition to the shared string condition wrapper. The condition's
 * own field name and value pass straight through as the query node field and comparison value,
 * with no reformatting. Dependencies come from the static service registry unless supplied through
 * the internal constructor.
 */
namespace Aldevel.UI.Core.Rules.Conditions.Wrappers
{
  using Aldevel.UI.Core.Rules.QueryNodes.Builders;
  using Aldevel.UI.Core.ServiceLocator;
  using Aldevel.UI.Core.Strings;
  using Sitecore.Rules;
  using Sitecore.Rules.Conditions.FieldConditions;

  /// <summary>
  /// Wraps <see cref="Sitecore.Rules.Conditions.FieldConditions.WhenField{TContext}" />
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public class WhenFieldWrapper<T> : StringConditionWrapper<T, WhenField<T>> where T : RuleContext
  {
    public WhenFieldWrapper(WhenField<T> p_Condition)
      : this(StaticServiceRegistrer.GetService<IQueryNodeBuilder>(), StaticServiceRegistrer.GetService<ILocalizedStringFetcher>(), p_Condition)
    {
    }

    internal WhenFieldWrapper(IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher, WhenField<T> p_Condition)
      : base(p_NodeBuilder, p_LocalizedStringFetcher, p_Condition)
    {
    }

    protected override string GetQueryNodeFieldName()
    {
      // Unlike the item ID wrapper, the field name comes from the wrapped condition, so it can
      // differ per instance.
      return this.Condition.FieldName;
    }

    protected override string GetConditionStringValue()
    {
      return this.Condition.Value;
    }
  }
}
