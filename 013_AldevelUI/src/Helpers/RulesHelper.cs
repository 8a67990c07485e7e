using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;
using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Rules;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.LinqBase;
using Aldevel.UI.Rules;
using Aldevel.UI.Rules.Actions;
using Aldevel.UI.Rules.Conditions.Wrappers;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.SearchTypes;
using Sitecore.Diagnostics;
using Sitecore.Rules;

namespace Aldevel.UI.Helpers
{
  /// <summary>
  /// Turns editor-defined Sitecore rules into Aldevel rules and search query expressions. All four
  /// dependencies are required and are fixed once the instance is built.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class RulesHelper : IRulesHelper
  {
    /// <summary>
    /// Provides a rule factory.
    /// </summary>
    private readonly IRuleFactory m_RuleFactory;

    /// <summary>
    /// Provides a rule condition factory.
    /// </summary>
    private readonly IAldevelConditionFactory<RuleContext> m_ConditionFactory;

    /// <summary>
    /// Provides the literal (translated) strings.
    /// </summary>
    private readonly ILocalizedStringFetcher m_Labels;

    /// <summary>
    /// Provides a legacy action mapper.
    /// </summary>
    private readonly ILegacyActionMapper<RuleContext> m_ActionMapper;

    /// <summary>
    /// Initializes a new instance of the <see cref="RulesHelper" /> class. Creates a new instance using the default
    /// implementation of all dependencies.
    /// </summary>
    public RulesHelper() : this(new RuleFactoryWrapper(), new AldevelConditionFactory(), LocalizedStringFetcherFactory.GetDefault())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RulesHelper" /> class.
    /// </summary>
    /// <param name="p_RuleFactory">The rule factory.</param>
    /// <param name="p_ConditionFactory">The condition factory.</param>
    /// <param name="p_LocalizedStringFetcher">The literal (translated) strings.</param>
    /// <exception cref="ArgumentNullException">If  <paramref name="p_RuleFactory" /> is null.</exception>
    /// <exception cref="ArgumentNullException">If <paramref name="p_ConditionFactory" /> is null.</exception>
    /// <exception cref="ArgumentNullException">If <paramref name="p_LocalizedStringFetcher" /> is null.</exception>
    public RulesHelper(IRuleFactory p_RuleFactory, IAldevelConditionFactory<RuleContext> p_ConditionFactory, ILocalizedStringFetcher p_LocalizedStringFetcher) : this(p_RuleFactory, p_ConditionFactory, p_LocalizedStringFetcher, new LegacyActionMapper<RuleContext>())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RulesHelper" /> class.
    /// </summary>
    /// <param name="p_RuleFactory">The rule factory.</param>
    /// <param name="p_ConditionFactory">The condition factory.</param>
    /// <param name="p_LocalizedStringFetcher">The literal (translated) strings.</param>
    /// <param name="p_ActionMapper">The legacy action mapper.</param>
    /// <exception cref="ArgumentNullException">If  <paramref name="p_RuleFactory" /> is null.</exception>
    /// <exception cref="ArgumentNullException">If <paramref name="p_ConditionFactory" /> is null.</exception>
    /// <exception cref="ArgumentNullException">If <paramref name="p_LocalizedStringFetcher" /> is null.</exception>
    /// <exception cref="ArgumentNullException">If <paramref name="p_ActionMapper" /> is null.</exception>
    internal RulesHelper(IRuleFactory p_RuleFactory, IAldevelConditionFactory<RuleContext> p_ConditionFactory, ILocalizedStringFetcher p_LocalizedStringFetcher, ILegacyActionMapper<RuleContext> p_ActionMapper)
    {
      // Checking every dependency here lets the other methods use the fields without null checks.
      Precondition.NotNull(p_RuleFactory, () => p_RuleFactory);
      Precondition.NotNull(p_ConditionFactory, () => p_ConditionFactory);
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
      Precondition.NotNull(p_ActionMapper, () => p_ActionMapper);

      m_RuleFactory = p_RuleFactory;
      m_ConditionFactory = p_ConditionFactory;
      m_Labels = p_LocalizedStringFetcher;
      m_ActionMapper = p_ActionMapper;
    }

    /// <summary>
    /// Parses a set of rules.
    /// </summary>
    /// <param name="p_Database">The database used to fetch rule actions.</param>
    /// <param name="p_RulesXml">The rules in an XML format.</param>
    /// <returns>
    /// The rules.
    /// </returns>
    /// <exception cref="ArgumentNullException">If <paramref name="p_Database" /> is null.</exception>
    /// <exception cref="ArgumentNullException">If <paramref name="p_RulesXml" /> is null.</exception>
    /// <exception cref="ArgumentException">If <paramref name="p_RulesXml" /> is empty.</exception>
    public IEnumerable<AldevelRule<RuleContext>> ParseRules(IDatabaseWrapper p_Database, string p_RulesXml)
    {
      Precondition.NotNull(p_Database, () => p_Database);
      // An empty string is rejected before either parser sees it, because both the rule factory
      // and the XML name parser load the whole document.
      Precondition.NotEmpty(p_RulesXml, () => p_RulesXml);

      var rules = new List<AldevelRule<RuleContext>>();

      // Names are read from the same XML and keyed by the rule uid. Each rule the factory returns
      // must have a matching uid element, or the lookup below throws KeyNotFoundException.
      var ruleNames = ParseRuleNames(p_RulesXml);
      foreach (var rule in m_RuleFactory.ParseRules(p_Database, p_RulesXml))
      {
        // A rule with no condition keeps a null condition, and the query methods skip it rather
        // than treating it as always true.
        IAldevelCondition<RuleContext> condition = null;
        if (rule.Condition != null)
        {
          condition = m_ConditionFactory.GetCondition(rule.Condition);
        }

        // The uid string must have the same format as the "uid" attribute text, because it is the
        // key into the names parsed from the XML.
        var uid = rule.UniqueId.ToString();

        // SelectOrDefault maps each Sitecore action through the legacy mapper, so callers get
        // Aldevel action types.
        var actions = rule.Actions
          .SelectOrDefault(m_ActionMapper.MapAction);

        rules.Add(new AldevelRule<RuleContext>(uid, ruleNames[uid], condition, actions));
      }

      return rules;
    }

    /// <summary>
    /// Gets the query expression for a rule.
    /// </summary>
    /// <param name="p_Rule">The rule.</param>
    /// <param name="p_SearchContext">The search context.</param>
    /// <returns>
    /// The query expression; empty string if the rule has no condition.
    /// </returns>
    /// <exception cref="ArgumentNullException">If <paramref name="p_Rule" /> is null.</exception>
    /// <exception cref="ArgumentNullException">If <paramref name="p_SearchContext" /> is null.</exception>
    public string GetQueryExpression(AldevelRule<RuleContext> p_Rule, IProviderSearchContext p_SearchContext)
    {
      Precondition.NotNull(p_Rule, () => p_Rule);
      Precondition.NotNull(p_SearchContext, () => p_SearchContext);

      // Returns an empty string, not null, when there is no condition, so callers can test for an
      // empty expression.
      var sRet = "";

      if (p_Rule.Condition != null)
      {
        sRet = GetQueryExpression(p_Rule.Condition, p_SearchContext);
      }

      return sRet;
    }

    /// <summary>
    /// Gets the query expression for a set of rules.
    /// </summary>
    /// <param name="p_Rules">The rules.</param>
    /// <param name="p_SearchContext">The search context.</param>
    /// <returns>
    /// The query expression; empty string if no rule had a condition.
    /// </returns>
    /// <exception cref="ArgumentNullException">If <paramref name="p_Rules" /> is null.</exception>
    /// <exception cref="ArgumentNullException">If <paramref name="p_SearchContext" /> is null.</exception>
    public string GetQueryExpression(IEnumerable<AldevelRule<RuleContext>> p_Rules, IProviderSearchContext p_SearchContext)
    {
      Precondition.NotNull(p_Rules, () => p_Rules);
      Precondition.NotNull(p_SearchContext, () => p_SearchContext);

      // Rules without a condition are dropped before joining, so an empty input or
      // all-condition-less rules return an empty string.
      var ruleConditions = p_Rules.Where(rule => rule.Condition != null).ToArray();

      var sRet = "";

      if (ruleConditions.Any())
      {
        // Join the conditions.
        IAldevelCondition<RuleContext> completeCondition = ruleConditions.First().Condition;
        // Folds from the left, so three conditions A, B, C become And(And(A, B), C). Each step
        // wraps the inner conditions, so the tree grows one level per extra rule.
        for (int i = 1, count = ruleConditions.Count(); i < count; i++)
        {
          // A one-element array skips the loop and uses the first condition unwrapped.
          completeCondition = new AndConditionWrapper<RuleContext>(completeCondition.GetWrappedCondition(), ruleConditions.ElementAt(i).Condition.GetWrappedCondition(), m_ConditionFactory);
        }

        sRet = GetQueryExpression(completeCondition, p_SearchContext);
      }

      return sRet;
    }

    /// <summary>
    /// Parses the names of the rules.
    /// </summary>
    /// <param name="p_RulesXml">The rules in an XML format.</param>
    /// <returns>
    /// The names of the rules by identifier (GUID).
    /// </returns>
    private IDictionary<string, string> ParseRuleNames(string p_RulesXml)
    {
      var ruleNames = new Dictionary<string, string>();

      var doc = new XmlDocument();
      // With no resolver, external entities and DTDs referenced by the rules XML are never
      // fetched.
      doc.XmlResolver = null;
      doc.LoadXml(p_RulesXml);
      // Only rule elements directly under a ruleset root are read, and other layouts give no
      // names.
      var rules = doc.SelectNodes("/ruleset/rule");
      for (var i = 0; i < rules.Count; i++)
      {
        var ruleNode = rules[i] as XmlElement;
        // A rule element without a "uid" attribute throws here. When the same uid appears twice,
        // the last name wins.
        var uid = ruleNode.Attributes["uid"].Value;
        // Unnamed rules get a localized label plus their 1-based position among all rule elements,
        // for example the third rule becomes "Rule 3" when the label is "Rule".
        var name = ruleNode.HasAttribute("name") ? ruleNode.Attributes["name"].Value : string.Format("{0} {1}", m_Labels["Rule"], i + 1);
        ruleNames[uid] = name;
      }

      return ruleNames;
    }

    /// <summary>
    /// Gets the query expression for a condition.
    /// </summary>
    /// <param name="p_Condition">The condition.</param>
    /// <param name="p_SearchContext">The search context.</param>
    /// <returns>
    /// The query expression; empty string if <paramref name="p_Condition" /> is null.
    /// </returns>
    private string GetQueryExpression(IAldevelCondition<RuleContext> p_Condition, IProviderSearchContext p_SearchContext)
    {
      var sRet = "";

      if (p_Condition != null)
      {
        var queryable = p_SearchContext.GetQueryable<SearchResultItem>();

        // The condition builds its expression against this single parameter. The same parameter
        // object must be used in the lambda below, or the expression will not bind.
        var parameter = Expression.Parameter(typeof(SearchResultItem), "item");
        var context = new ConditionContext(parameter);

        Expression inner = p_Condition.GetQueryExpression(context);
        // Builds Queryable.Where(source, item => inner) by hand so the Aldevel LINQ provider
        // translates it and the query is never run.
        Expression whereExpression = Expression.Call(typeof(Queryable), "Where", new[] { queryable.ElementType }, queryable.Expression, Expression.Lambda<Func<SearchResultItem, bool>>(inner, parameter));
        // Only the Aldevel provider exposes the translated query. With any other provider the cast
        // gives null and the assertion below fails.
        var query = queryable.Provider.CreateQuery<SearchResultItem>(whereExpression) as AldevelQueryable<SearchResultItem, AldevelCompositeQuery>;

        Assert.IsNotNull(query, "A query of type \"{0}\" was expected.", typeof(AldevelQueryable<SearchResultItem, AldevelCompositeQuery>).FullName);

        // Only the expression text of the composite query is returned, and other query parameters
        // are dropped.
        sRet = query.GetQuery().Params.Expression;
      }

      return sRet;
    }
  }
}
