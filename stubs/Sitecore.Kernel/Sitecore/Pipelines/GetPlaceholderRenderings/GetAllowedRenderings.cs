// Stand-in for the host's Sitecore.Pipelines.GetPlaceholderRenderings.GetAllowedRenderings: the renderings a placeholder settings item allows.
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data.Items;

namespace Sitecore.Pipelines.GetPlaceholderRenderings
{
    public class GetAllowedRenderings
    {
        // The "Allowed Controls" field holds the allowed renderings' IDs, separated by "|".
        protected virtual List<Item> GetRenderings(Item placeholderItem, out bool allowedControlsSpecified)
        {
            var ids = (placeholderItem["Allowed Controls"] ?? "").Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            allowedControlsSpecified = ids.Length > 0;
            return ids.Select(id => placeholderItem.Database.GetItem(id)).Where(item => item != null).ToList();
        }
    }
}
