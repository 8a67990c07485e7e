// Stand-in for the host's Sitecore.Data.Templates.TemplateField: the engine's view of a template field item.
using Sitecore.Data.Items;

namespace Sitecore.Data.Templates
{
    public class TemplateField
    {
        private readonly TemplateFieldItem m_Item;

        public TemplateField(TemplateFieldItem item)
        {
            m_Item = item;
        }

        public ID ID => m_Item.ID;

        public string Name => m_Item.Name;

        public string Type => m_Item.Type;

        public bool IsShared => m_Item.IsShared;
    }
}
