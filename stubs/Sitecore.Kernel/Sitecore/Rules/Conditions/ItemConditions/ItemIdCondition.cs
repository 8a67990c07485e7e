// Stand-in for the host's Sitecore.Rules.Conditions.ItemConditions.ItemIdCondition: compares the context item's ID.
namespace Sitecore.Rules.Conditions.ItemConditions
{
    public class ItemIdCondition<T> : StringOperatorCondition<T> where T : RuleContext
    {
        public string Value { get; set; }

        protected override bool Execute(T ruleContext) => Compare(ruleContext.Item?.ID.ToString(), Value);
    }
}
