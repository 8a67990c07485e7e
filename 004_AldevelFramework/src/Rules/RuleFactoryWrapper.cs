using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Sitecore.Rules;

namespace Aldevel.Framework.Rules
{
    /// <summary>
    /// Thin wrapper over Sitecore's rule parsing, so callers can depend on IRuleFactory instead of
    /// the static factory.
    /// </summary>
    public class RuleFactoryWrapper : IRuleFactory
    {
        /// <summary>Parse an XML string into a set of Sitecore Rules.</summary>
        /// <returns>A set of Sitecore Rules extracted from the XML.</returns> 
        public IEnumerable<Rule<RuleContext>> ParseRules(IDatabaseWrapper p_Database, string p_RulesXml)
        {
            Precondition.NotNull(p_Database, () => () => p_Database);
            Precondition.NotEmpty(p_RulesXml, () => () => p_RulesXml);

            // Only the parsed rules are returned; the rest of the parsed rule list is dropped.
            return RuleFactory.ParseRules<RuleContext>(p_Database.SitecoreDatabase, p_RulesXml).Rules;
        }
    }
}
