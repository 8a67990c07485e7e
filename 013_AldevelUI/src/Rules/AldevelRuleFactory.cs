/*
 * Reads a Sitecore rules XML string into AldevelRule objects and turns their conditions into a
 * search query string. ParseRules lets Sitecore's RuleFactory build the rules, converts each
 * condition through AldevelConditionFactory and takes names from a second pass over the same XML,
 * keyed by the rule uid. GetQueryExpression builds a LINQ Where over SearchResultItem from a
 * condition's expression and reads back the query text the search provider generates; several
 * rules are first folded into nested And wrappers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;
using Aldevel.SearchProvider;
using Aldevel.UI.Rules.Conditions.Wrappers;
using Sitecore.ContentSearch.SearchTypes;
using Sitecore.ContentSearch;
using Sitecore.Data;
using Sitecore.Diagnostics;
using Sitecore.Rules;

namespace Aldevel.UI.Rules
{
    /// <summary>
    /// Do not instanciate this class directly, use class \"Aldevel.UI.Helpers.RulesHelper\" instead.
    /// </summary>
    [Obsolete("Use class \"Aldevel.UI.Helpers.RulesHelper\" instead.")]
	public class AldevelRuleFactory : AldevelRuleFactory<RuleContext>
	{
	}

    /// <summary>
    /// Do not instanciate this class directly, use class \"Aldevel.UI.Helpers.RulesHelper\" instead.
    /// </summary>
    [Obsolete("Use class \"Aldevel.UI.Helpers.RulesHelper\" instead.")]
    public class AldevelRuleFactory<TContext> where TContext : RuleContext
	{
		/// <summary>
		/// Constructor
		/// </summary>
		protected AldevelRuleFactory()
		{
		}

		/// <summary>
		/// Parses the rules xml.
		/// </summary>
		/// <param name="p_Database">The database.</param>
		/// <param name="p_RulesXml">The rules XML.</param>
		public static List<AldevelRule<TContext>> ParseRules(Database p_Database, string p_RulesXml)
		{
			var parsedRules = new List<AldevelRule<TContext>>();
			// Names come from a separate read of the XML, because they are looked up by uid for
			// each rule Sitecore returns.
			var ruleNames = ParseRuleNames(p_RulesXml);

			foreach (Rule<TContext> rule in Sitecore.Rules.RuleFactory.ParseRules<TContext>(p_Database, p_RulesXml).Rules)
			{
				IAldevelCondition<TContext> condition = null;
				if (rule.Condition != null)
				{
					// Uses the static factory method, which creates a fresh generic factory for
					// each condition.
					condition = AldevelConditionFactory.GetCondition(rule.Condition);
				}

				var id = rule.UniqueId.ToString();
				// The UniqueId text must equal a uid attribute exactly, otherwise the dictionary
				// indexer throws KeyNotFoundException.
				parsedRules.Add(new AldevelRule<TContext>(id, ruleNames[id], condition, rule.Actions));
			}

			return parsedRules;
		}

		private static Dictionary<string, string> ParseRuleNames(string p_RulesXml)
		{
			var ruleNames = new Dictionary<string, string>();
			var xmlDoc = new XmlDocument();
			// With no resolver, LoadXml does not fetch external DTDs or entities the XML refers
			// to.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(p_RulesXml);

			XmlNodeList ruleNodes = xmlDoc.SelectNodes("/ruleset/rule");

			// The index counts every rule node, named or not, so an unnamed third rule is labelled
			// with the localized "Rule" text followed by " 3", even when rules 1 and 2 have names.
			int ruleIndex = 1;
			foreach (XmlElement ruleNode in ruleNodes)
			{
				// A node without a uid attribute throws NullReferenceException here; a repeated
				// uid keeps the name of the last node.
				string id = ruleNode.Attributes["uid"].Value;
				string name = ruleNode.HasAttribute("name")
					? ruleNode.Attributes["name"].Value
					: string.Format("{0} {1}", s_Labels["Rule"], ruleIndex);

				ruleNames[id] = name;
				ruleIndex++;
			}

			return ruleNames;
		}

		public static string GetQueryExpression(AldevelRule<TContext> p_Rule, Sitecore.ContentSearch.IProviderSearchContext p_SearchContext)
		{
			Assert.ArgumentNotNull(p_Rule, "p_Rule");
			Assert.ArgumentNotNull(p_SearchContext, "p_SearchContext");

			string expression = "";
			if (p_Rule.Condition != null)
			{
				expression = GetQueryExpression(p_Rule.Condition, p_SearchContext);
			}

			return expression;
		}

		public static string GetQueryExpression(IEnumerable<AldevelRule<TContext>> p_Rules, IProviderSearchContext p_SearchContext)
		{
			Assert.ArgumentNotNull(p_Rules, "p_Rules");
			Assert.ArgumentNotNull(p_SearchContext, "p_SearchContext");

			// Rules without a condition are dropped before combining; if none remain the result is
			// an empty string.
			var conditions = p_Rules.Where(rule => rule.Condition != null).ToArray();
			IAldevelCondition<TContext> targetingCondition = null;

			if (conditions.Length == 0)
			{
				return "";
			}
			if (conditions.Length == 1)
			{
				targetingCondition = conditions[0].Condition;
			}
			else if (conditions.Length > 1)
			{
				targetingCondition = conditions[0].Condition;
				for (int i = 1; i < conditions.Length; i++)
				{
					// Each pass wraps the previous result's underlying condition and the next
					// rule's condition in a new AndConditionWrapper, so conditions A, B, C nest as
					// (A and B) and C.
					targetingCondition = new AndConditionWrapper<TContext>(targetingCondition.GetWrappedCondition(), conditions[i].Condition.GetWrappedCondition());
				}
			}

			return GetQueryExpression(targetingCondition, p_SearchContext);
		}

		private static string GetQueryExpression(IAldevelCondition<TContext> p_Condition, IProviderSearchContext p_SearchContext)
		{
			Assert.ArgumentNotNull(p_Condition, "p_Condition");
			Assert.ArgumentNotNull(p_SearchContext, "p_SearchContext");

			string expression = "";
			if (p_Condition != null)
			{
				IQueryable<SearchResultItem> queryable = p_SearchContext.GetQueryable<SearchResultItem>();

				// The same parameter instance is handed to the condition through the context and
				// used as the lambda parameter, so references inside the condition's body bind to
				// it.
				var baseExpression = Expression.Parameter(typeof (SearchResultItem), "item");
				var context = new ConditionContext(baseExpression);

				Expression inner = p_Condition.GetQueryExpression(context);

				// Builds Queryable.Where(source, item => inner) by hand, since the body is only
				// available as an Expression built at runtime.
				MethodCallExpression whereExp = Expression.Call(
					typeof (Queryable),
					"Where",
					new[] {queryable.ElementType},
					queryable.Expression,
					Expression.Lambda<Func<SearchResultItem, bool>>(inner, baseExpression));

				// Runs the Where through the provider only to read back the query text it
				// generates; this relies on the provider returning a AldevelQueryable.
				expression = (queryable.Provider.CreateQuery<SearchResultItem>(whereExp) as AldevelQueryable<SearchResultItem, SearchProvider.LinqBase.AldevelCompositeQuery>).GetQuery().Params.Expression;
			}

			return expression;
		}

		/// <summary>
		/// Localizes the default rule label; as a static on a generic type, each closed TContext
		/// holds its own instance.
		/// </summary>
		private static readonly ILocalizedStringFetcher s_Labels = LocalizedStringFetcherFactory.GetDefault();
	}
}
