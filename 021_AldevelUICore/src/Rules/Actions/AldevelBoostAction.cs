/*
 * Positive boost action whose effective weight equals its weight. The parameterless constructor
 * starts the weight at 0.
 */
using Sitecore.Rules;

namespace Aldevel.UI.Core.Rules.Actions
{
    public class AldevelBoostAction<T> : BaseBoostAction<T> where T : RuleContext
    {

        public AldevelBoostAction()
            : this(0)
        {
        }

        public AldevelBoostAction(int p_Weight)
            : base(true, p_Weight)
        {
        }
    }
}
