/*
 * Converts a rules XML document into AldevelRule objects and folds their conditions into one
 * AND-combined query node. ParseRules reads the XML twice: once through the rule factory to get
 * Sitecore rules with conditions and actions, and once directly to map each rule uid to a display
 * name, joining the two on the uid. Each Sitecore condition is wrapped by the condition factory,
 * and GetQueryNode then drops rules without a condition and joins the rest.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Rules;
using Aldevel.UI.Core.Rules;
using Aldevel.UI.Core.Rules.QueryNodes;
using Aldevel.UI.Core.Rules.QueryNodes.Builders;
using Aldevel.UI.Core.Strings;
using Sitecore.Rules;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Aldevel.UI.Core.Helpers
{
  public class RulesHelper : IRulesHelper
  {
    private readonly IAldevelConditionFactory<RuleContext> m_ConditionFactory;
    private readonly IRuleFactory m_RuleFactory;
    private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;
    private readonly IQueryNodeBuilder m_NodeBuilder;

    public RulesHelper(IAldevelConditionFactory<RuleContext> p_ConditionFactory, IRuleFactory p_RuleFactory, ILocalizedStringFetcher p_LocalizedStringFetcher, IQueryNodeBuilder p_NodeBuilder)
    {
      Precondition.NotNull(p_ConditionFactory, () => p_ConditionFactory);
      Precondition.NotNull(p_RuleFactory, () => p_RuleFactory);
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
      Precondition.NotNull(p_NodeBuilder, () => p_NodeBuilder);

      this.m_ConditionFactory = p_ConditionFactory;
      this.m_RuleFactory = p_RuleFactory;
      this.m_ConditionFactory = p_ConditionFactory;
      this.m_LocalizedStringFetcher = p_LocalizedStringFetcher;
      this.m_NodeBuilder = p_NodeBuilder;
    }

    /// <summary>
    /// Creates the query node from the rules. The query node is AND combined.
    /// </summary>
    /// <param name="p_Rules">The rules.</param>
    /// <returns>An AND combined query node.</returns>
    public IQueryNode GetQueryNode(IEnumerable<AldevelRule<RuleContext>> p_Rules)
    {
      Precondition.NotNull(p_Rules, () => p_Rules);

      var conditionContext = new ConditionContext();

      // The query is deferred, so each condition builds its node only when JoinWithAndNode
      // enumerates it, and all conditions share the same ConditionContext.
      IEnumerable<IQueryNode> queryNodes = from rule in p_Rules where rule.Condition != null select rule.Condition.GetQueryNode(conditionContext);

      return m_NodeBuilder.JoinWithAndNode(queryNodes);
    }

    /// <summary>
    /// Parses the rules.
    /// </summary>
    /// <param name="p_Database">Database from which to read the rules.</param>
    /// <param name="p_RulesXml">The rules XML.</param>
    /// <returns>An enumeration of <see cref="AldevelRule{RuleContext}"/> containing all the rules parsed.</returns>
    public IEnumerable<AldevelRule<RuleContext>> ParseRules(IDatabaseWrapper p_Database, string p_RulesXml)
    {
      Precondition.NotNull(p_Database, () => p_Database);
      Precondition.NotEmpty(p_RulesXml, () => p_RulesXml);

      var aldevelRules = new List<AldevelRule<RuleContext>>();
      IDictionary<string, string> ruleUidToName = this.ParseRuleNames(p_RulesXml);

      foreach (Rule<RuleContext> rule in this.m_RuleFactory.ParseRules(p_Database, p_RulesXml))
      {
        IAldevelCondition<RuleContext> aldevelCondition = null;

        // A rule without a condition is still kept, with a null condition, which GetQueryNode
        // later skips.
        if (rule.Condition != null)
        {
          aldevelCondition = this.m_ConditionFactory.GetCondition(rule.Condition);
        }

        string ruleUid = rule.UniqueId.ToString();
        // The lookup needs the rule's UniqueId, as text, to equal a uid attribute read by
        // ParseRuleNames; otherwise the dictionary indexer throws KeyNotFoundException.
        aldevelRules.Add(new AldevelRule<RuleContext>(ruleUid, ruleUidToName[ruleUid], aldevelCondition, rule.Actions));
      }

      return aldevelRules;
    }

    private IDictionary<string, string> ParseRuleNames(string p_RulesXml)
    {
      var ruleUidAndName = new Dictionary<string, string>();
      var xmlDocument = new XmlDocument();
      // With no resolver, loading the document does not fetch external resources such as DTDs or
      // external entities.
      xmlDocument.XmlResolver = null;
      xmlDocument.LoadXml(p_RulesXml);

      XmlNodeList ruleNodes = xmlDocument.SelectNodes("/ruleset/rule");

      for (int i = 0; i < ruleNodes.Count; i++)
      {
        var ruleNode = ruleNodes[i] as XmlElement;
        // A rule element without a uid attribute throws here.
        string uid = ruleNode.Attributes["uid"].Value;
        // An unnamed rule gets the localized text for the key Rule plus its 1-based position among
        // all rule elements, named ones included, so an unnamed third rule becomes that text
        // followed by 3.
        string name = ruleNode.HasAttribute("name") ? ruleNode.Attributes["name"].Value : this.GenerateRuleNameWithIndex("Rule", i + 1);
        // A repeated uid keeps the name of its last occurrence.
        ruleUidAndName[uid] = name;
      }

      return ruleUidAndName;
    }

    private string GenerateRuleNameWithIndex(string p_NamePrefixKey, int p_RuleIndex)
    {
      return $"{this.m_LocalizedStringFetcher[p_NamePrefixKey]} {p_RuleIndex}";
    }
  }
}
