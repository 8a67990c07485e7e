// Stand-in for the host's Sitecore.Security.AccessControl.AccessRuleCollection: the access rules set on an item.
using System.Collections.Generic;

namespace Sitecore.Security.AccessControl
{
    public class AccessRuleCollection : List<AccessRule>
    {
        public AccessRuleCollection()
        {
        }

        public AccessRuleCollection(IEnumerable<AccessRule> rules) : base(rules)
        {
        }
    }
}
