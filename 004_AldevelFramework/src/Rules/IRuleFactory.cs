/*
 * Parses rules XML against a database into Sitecore rules that use the base RuleContext.
 */
using System.Collections.Generic;
using Aldevel.Framework.Databases;
using Sitecore.Rules;

namespace Aldevel.Framework.Rules
{
  public interface IRuleFactory
  {
    IEnumerable<Rule<RuleContext>> ParseRules( IDatabaseWrapper p_Database, string p_RulesXml );
  }
}
