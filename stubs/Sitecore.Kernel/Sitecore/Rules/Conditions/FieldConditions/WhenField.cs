// Stand-in for the host's Sitecore.Rules.Conditions.FieldConditions.WhenField: compares a field of the context item.
namespace Sitecore.Rules.Conditions.FieldConditions
{
    public class WhenField<T> : StringOperatorCondition<T> where T : RuleContext
    {
        public string FieldName { get; set; }

        public string Value { get; set; }

        protected override bool Execute(T ruleContext) => Compare(ruleContext.Item?[FieldName], Value);
    }
}
