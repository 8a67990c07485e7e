// Stand-in for the host's Sitecore.Rules.RuleContext: what a rule is evaluated against.
namespace Sitecore.Rules
{
    public class RuleContext
    {
        public Sitecore.Data.Items.Item Item { get; set; }
    }
}
