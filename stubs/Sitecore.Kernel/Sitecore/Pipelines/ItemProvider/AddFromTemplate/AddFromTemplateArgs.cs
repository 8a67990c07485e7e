// Stand-in for the host's Sitecore.Pipelines.ItemProvider.AddFromTemplate.AddFromTemplateArgs: an item to create from a template, and the item created.
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Data.Managers;

namespace Sitecore.Pipelines.ItemProvider.AddFromTemplate
{
    public class AddFromTemplateArgs : PipelineArgs
    {
        public AddFromTemplateArgs(string itemName, ID templateId, Item destination, ID newId, ItemProviderBase fallbackProvider)
        {
            ItemName = itemName;
            TemplateId = templateId;
            Destination = destination;
            NewId = newId;
            FallbackProvider = fallbackProvider;
        }

        public string ItemName { get; }

        public ID TemplateId { get; }

        public Item Destination { get; }

        public ID NewId { get; }

        public ItemProviderBase FallbackProvider { get; }

        public Item ProcessorItem { get; set; }

        public Item Result { get; set; }
    }
}
