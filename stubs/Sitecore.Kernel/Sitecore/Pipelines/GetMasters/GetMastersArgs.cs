// Stand-in for the host's Sitecore.Pipelines.GetMasters.GetMastersArgs: the item under which an editor inserts, and the templates offered.
using System.Collections.Generic;
using Sitecore.Data.Items;

namespace Sitecore.Pipelines.GetMasters
{
    public class GetMastersArgs : PipelineArgs
    {
        public Item Item { get; set; }

        public List<Item> Masters { get; set; } = new List<Item>();
    }
}
