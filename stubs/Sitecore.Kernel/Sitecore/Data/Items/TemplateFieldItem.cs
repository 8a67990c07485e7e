// Stand-in for the host's Sitecore.Data.Items.TemplateFieldItem: a field definition item inside a template section.
namespace Sitecore.Data.Items
{
    public class TemplateFieldItem
    {
        public TemplateFieldItem(Item innerItem)
        {
            InnerItem = innerItem;
        }

        public Item InnerItem { get; }

        public ID ID => InnerItem.ID;

        public string Name => InnerItem.Name;

        public string DisplayName => InnerItem.DisplayName;

        public string Type => InnerItem["Type"];

        public bool IsShared => InnerItem["Shared"] == "1";

        public int Sortorder => InnerItem.Appearance.Sortorder;

        /// <summary>The template the field's section belongs to.</summary>
        public TemplateItem Template => InnerItem.Parent?.Parent;

        public TemplateSectionItem Section => InnerItem.Parent == null ? null : new TemplateSectionItem(InnerItem.Parent);

        public static implicit operator TemplateFieldItem(Item item) => item == null ? null : new TemplateFieldItem(item);
    }
}
