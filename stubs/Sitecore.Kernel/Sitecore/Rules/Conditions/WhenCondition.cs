// Stand-in for the host's Sitecore.Rules.Conditions.WhenCondition: a leaf condition evaluated by Execute.
namespace Sitecore.Rules.Conditions
{
    public abstract class WhenCondition<T> : RuleCondition<T> where T : RuleContext
    {
        public override bool Evaluate(T ruleContext) => Execute(ruleContext);

        protected abstract bool Execute(T ruleContext);
    }
}
