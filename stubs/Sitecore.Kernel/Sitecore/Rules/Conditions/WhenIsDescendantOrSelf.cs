// Stand-in for the host's Sitecore.Rules.Conditions.WhenIsDescendantOrSelf: true for the chosen item and the items under it.
using Sitecore.Data;

namespace Sitecore.Rules.Conditions
{
    public class WhenIsDescendantOrSelf<T> : WhenCondition<T> where T : RuleContext
    {
        public ID ItemId { get; set; }

        protected override bool Execute(T ruleContext)
        {
            for (var item = ruleContext.Item; item != null; item = item.Parent)
            {
                if (item.ID == ItemId) return true;
            }
            return false;
        }
    }
}
