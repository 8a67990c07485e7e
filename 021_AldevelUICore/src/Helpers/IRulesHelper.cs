using System.Collections.Generic;
using Aldevel.Framework.Databases;
using Aldevel.UI.Core.Rules;
using Aldevel.UI.Core.Rules.QueryNodes;
using Sitecore.Rules;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Allows to parse Sitecore rules and generate Query Node objects from them.
    /// </summary>
    public interface IRulesHelper
    {
        /// <summary>
        /// Gets the node that represent the set of rules.
        /// </summary>
        /// <param name="p_Rules">The rules.</param>
        /// <returns>The node that represent the set of rules.</returns>
        IQueryNode GetQueryNode(IEnumerable<AldevelRule<RuleContext>> p_Rules);

        /// <summary>
        /// Parses Sitecore rules.
        /// </summary>
        /// <param name="p_Database">The Sitecore database.</param>
        /// <param name="p_RulesXml">The page event rules XML.</param>
        /// <returns>The parsed rules.</returns>
        IEnumerable<AldevelRule<RuleContext>> ParseRules(IDatabaseWrapper p_Database, string p_RulesXml);
    }
}
