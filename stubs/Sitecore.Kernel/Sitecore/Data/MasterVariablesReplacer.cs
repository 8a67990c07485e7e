// Stand-in for the host's Sitecore.Data.MasterVariablesReplacer: fills $name-style variables of new items (here: $name only).
using Sitecore.Data.Items;

namespace Sitecore.Data
{
    public class MasterVariablesReplacer
    {
        public virtual string Replace(string text, Item targetItem) => text?.Replace("$name", targetItem?.Name);
    }
}
