// Stand-in for the host's Sitecore.Rules.Conditions.ItemConditions.LayoutCondition: true when the context item has a layout.
namespace Sitecore.Rules.Conditions.ItemConditions
{
    public class LayoutCondition<T> : WhenCondition<T> where T : RuleContext
    {
        protected override bool Execute(T ruleContext) => ruleContext.Item != null && !string.IsNullOrEmpty(ruleContext.Item[FieldIDs.LayoutField]);
    }
}
