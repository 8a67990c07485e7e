// Stand-in for the host's Sitecore.Collections.ChildList: the children of an item.
using System.Collections.Generic;
using Sitecore.Data.Items;

namespace Sitecore.Collections
{
    public class ChildList : List<Item>
    {
        public ChildList(IEnumerable<Item> items) : base(items)
        {
        }
    }
}
