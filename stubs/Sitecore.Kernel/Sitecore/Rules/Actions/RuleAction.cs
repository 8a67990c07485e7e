// Stand-in for the host's Sitecore.Rules.Actions.RuleAction: what a rule does when its condition holds.
namespace Sitecore.Rules.Actions
{
    public abstract class RuleAction<T> where T : RuleContext
    {
        public string UniqueId { get; set; }

        public abstract void Apply(T ruleContext);
    }
}
