/*
 * Narrows query node results to one item by inheriting the string field condition and fixing its
 * field to _id. GetFormattedValue takes the base's formatted value and, when it parses as a
 * ShortID, replaces it with that ShortID's string form; otherwise the value passes through
 * unchanged.
 */
namespace Aldevel.UI.Core.Rules.Conditions.Items
{
  using Aldevel.UI.Core.Helpers;
  using Aldevel.UI.Core.Rules.QueryNodes.Builders;
  using Aldevel.UI.Core.ServiceLocator;
  using Aldevel.UI.Core.Strings;
  using Sitecore.Data;
  using Sitecore.Rules;

  /// <summary>
  /// Used when a query node results need to be filtered by a specific item ID.
  /// </summary> 
  /// <typeparam name="TContext"></typeparam>
  public class ItemIdCondition<TContext> : StringFieldCondition<TContext> where TContext : RuleContext
  {
    public ItemIdCondition()
      : this(StaticServiceRegistrer.GetService<ILocalizedStringFetcher>(), StaticServiceRegistrer.GetService<ISitecoreHelper>(), StaticServiceRegistrer.GetService<IQueryNodeBuilder>())
    {
    }

    internal ItemIdCondition(ILocalizedStringFetcher p_LocalizedStringFetcher, ISitecoreHelper p_SitecoreHelper, IQueryNodeBuilder p_NodeBuilder)
      : base(p_LocalizedStringFetcher, p_SitecoreHelper, p_NodeBuilder)
    {
      this.FieldName = "_id";
    }

    protected override string GetFormattedValue()
    {
      var formattedValue = base.GetFormattedValue();
      ShortID shortId;
      // Values that do not parse as a ShortID are returned exactly as the base produced them.
      if (ShortID.TryParse(formattedValue, out shortId))
      {
        formattedValue = shortId.ToString();
      }

      return formattedValue;
    }
  }
}
