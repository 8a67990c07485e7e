// Stand-in for the host's Sitecore.Rules.Conditions.RuleCondition: one condition of a parsed rule.
namespace Sitecore.Rules.Conditions
{
    public abstract class RuleCondition<T> where T : RuleContext
    {
        public string UniqueId { get; set; }

        public abstract bool Evaluate(T ruleContext);
    }
}
