// Stand-in for the host's Sitecore.Data.Items.TemplateSectionItem: a section item of a template, parent of its field items.
namespace Sitecore.Data.Items
{
    public class TemplateSectionItem
    {
        public TemplateSectionItem(Item innerItem)
        {
            InnerItem = innerItem;
        }

        public Item InnerItem { get; }

        public ID ID => InnerItem.ID;

        public string Name => InnerItem.Name;

        public string DisplayName => InnerItem.DisplayName;

        public int Sortorder => InnerItem.Appearance.Sortorder;
    }
}
