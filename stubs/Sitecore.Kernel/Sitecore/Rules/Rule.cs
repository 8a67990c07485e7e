// Stand-in for the host's Sitecore.Rules.Rule: one rule of a rules field, as the rules XML gives it.
using Sitecore.Data;

namespace Sitecore.Rules
{
    public class Rule<T> where T : RuleContext
    {
        public ID UniqueId { get; set; }

        public string Name { get; set; }

        public Conditions.RuleCondition<T> Condition { get; set; }

        public System.Collections.Generic.List<Actions.RuleAction<T>> Actions { get; } = new System.Collections.Generic.List<Actions.RuleAction<T>>();
    }
}
