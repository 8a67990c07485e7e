// Stand-in for the host's Sitecore.Data.Items.RenderingItem: a rendering definition item.
namespace Sitecore.Data.Items
{
    public class RenderingItem
    {
        public RenderingItem(Item innerItem)
        {
            InnerItem = innerItem;
        }

        public Item InnerItem { get; }

        /// <summary>The standard values item of the template that the rendering's "Parameters Template" field names; null when none.</summary>
        public static Item GetStandardValuesItemFromParametersTemplate(Item renderingItem)
        {
            var templateId = renderingItem?["Parameters Template"];
            TemplateItem template = ID.IsID(templateId) ? renderingItem.Database?.GetItem(ID.Parse(templateId)) : null;
            return template?.StandardValues;
        }
    }
}
