// Stand-in for the host's Sitecore.Rules.RuleList: the rules parsed from a rules field.
using System.Collections.Generic;

namespace Sitecore.Rules
{
    public class RuleList<T> where T : RuleContext
    {
        public List<Rule<T>> Rules { get; } = new List<Rule<T>>();
    }
}
