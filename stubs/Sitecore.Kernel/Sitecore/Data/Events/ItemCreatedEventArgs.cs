// Stand-in for the host's Sitecore.Data.Events.ItemCreatedEventArgs: the item an "item:created" event tells of.
using System;
using Sitecore.Data.Items;

namespace Sitecore.Data.Events
{
    public class ItemCreatedEventArgs : EventArgs
    {
        public Item Item { get; set; }
    }
}
