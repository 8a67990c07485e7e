// Stand-in for the host's Sitecore.Rules.Conditions.ItemConditions.WhenTemplateIs: true when the context item has the chosen template.
using Sitecore.Data;

namespace Sitecore.Rules.Conditions.ItemConditions
{
    public class WhenTemplateIs<T> : WhenCondition<T> where T : RuleContext
    {
        public ID TemplateId { get; set; }

        protected override bool Execute(T ruleContext) => ruleContext.Item != null && ruleContext.Item.TemplateID == TemplateId;
    }
}
