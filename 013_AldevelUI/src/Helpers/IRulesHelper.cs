/*
 * Obsolete rules helper. It parses a rules XML string, together with a database, into rules, then
 * turns one rule or a sequence of rules into a query expression string for a provider search
 * context.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Databases;
using Aldevel.UI.Rules;
using Sitecore.ContentSearch;
using Sitecore.Rules;

namespace Aldevel.UI.Helpers
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IRulesHelper
  {
    IEnumerable<AldevelRule<RuleContext>> ParseRules(IDatabaseWrapper p_Database, string p_RulesXml);

    string GetQueryExpression(AldevelRule<RuleContext> p_Rule, IProviderSearchContext p_SearchContext);

    string GetQueryExpression(IEnumerable<AldevelRule<RuleContext>> p_Rules, IProviderSearchContext p_SearchContext);
  }
}
