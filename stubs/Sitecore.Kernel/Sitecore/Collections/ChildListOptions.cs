// Stand-in for the host's Sitecore.Collections.ChildListOptions: how an item's children are listed (the stand-in lists them alike).
using System;

namespace Sitecore.Collections
{
    [Flags]
    public enum ChildListOptions
    {
        None = 0,
        AllowReuse = 1,
        ChildrenOnly = 2,
        SkipSorting = 4
    }
}
