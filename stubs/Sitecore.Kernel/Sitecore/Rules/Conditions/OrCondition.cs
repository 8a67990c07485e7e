// Stand-in for the host's Sitecore.Rules.Conditions.OrCondition: either operand must hold.
namespace Sitecore.Rules.Conditions
{
    public class OrCondition<T> : RuleCondition<T> where T : RuleContext
    {
        public OrCondition(RuleCondition<T> leftOperand, RuleCondition<T> rightOperand)
        {
            LeftOperand = leftOperand;
            RightOperand = rightOperand;
        }

        public RuleCondition<T> LeftOperand { get; set; }

        public RuleCondition<T> RightOperand { get; set; }

        public override bool Evaluate(T ruleContext) => LeftOperand.Evaluate(ruleContext) || RightOperand.Evaluate(ruleContext);
    }
}
