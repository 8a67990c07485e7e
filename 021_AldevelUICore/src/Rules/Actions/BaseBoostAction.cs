/*
 * Carries a boost weight and direction for rules. Apply does nothing, so consumers read the result
 * through GetEffectiveWeight.
 */
using Sitecore.Rules;
using Sitecore.Rules.Actions;

namespace Aldevel.UI.Core.Rules.Actions
{
    public abstract class BaseBoostAction<T> : RuleAction<T> where T : RuleContext
    {
        public bool IsPositiveBoost { get; set; }
        public int Weight { get; set; }

        protected BaseBoostAction(bool p_IsPositiveBoost, int p_Weight)
        {
            IsPositiveBoost = p_IsPositiveBoost;
            Weight = p_Weight;
        }

        public override void Apply(T p_RuleContext)
        {
        }

        public int GetEffectiveWeight()
        {
            // Weight 3 gives 3 when positive and -3 otherwise, and 0 stays 0.
            return IsPositiveBoost ? Weight : Weight * -1;
        }
    }
}
