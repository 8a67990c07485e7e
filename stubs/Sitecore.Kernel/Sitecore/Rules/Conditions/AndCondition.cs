// Stand-in for the host's Sitecore.Rules.Conditions.AndCondition: both operands must hold.
namespace Sitecore.Rules.Conditions
{
    public class AndCondition<T> : RuleCondition<T> where T : RuleContext
    {
        public AndCondition(RuleCondition<T> leftOperand, RuleCondition<T> rightOperand)
        {
            LeftOperand = leftOperand;
            RightOperand = rightOperand;
        }

        public RuleCondition<T> LeftOperand { get; set; }

        public RuleCondition<T> RightOperand { get; set; }

        /// <summary>
        /// Sitecore's conditions push their result onto a RuleStack; this stub returns it directly.
        /// </summary>
        public override bool Evaluate(T ruleContext) => LeftOperand.Evaluate(ruleContext) && RightOperand.Evaluate(ruleContext);
    }
}
