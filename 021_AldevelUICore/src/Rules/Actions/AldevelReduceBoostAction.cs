/*
 * Negative boost action whose effective weight is the negated weight, so weight 5 becomes -5.
 */
using Sitecore.Rules;

namespace Aldevel.UI.Core.Rules.Actions
{
    public class AldevelReduceBoostAction<T> : BaseBoostAction<T> where T : RuleContext
    {
        public AldevelReduceBoostAction()
            : this(0)
        {
        }

        public AldevelReduceBoostAction(int p_Weight)
            : base(false, p_Weight)
        {
        }
    }
}
