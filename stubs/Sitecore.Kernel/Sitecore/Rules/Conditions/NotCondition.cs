// Stand-in for the host's Sitecore.Rules.Conditions.NotCondition: negates its operand.
namespace Sitecore.Rules.Conditions
{
    public class NotCondition<T> : RuleCondition<T> where T : RuleContext
    {
        public NotCondition(RuleCondition<T> operand)
        {
            Operand = operand;
        }

        public RuleCondition<T> Operand { get; set; }

        public override bool Evaluate(T ruleContext) => !Operand.Evaluate(ruleContext);
    }
}
