// Stand-in for the host's Sitecore.Data.Templates.Template: the engine's view of a template item (bases, fields, standard values).
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data.Items;

namespace Sitecore.Data.Templates
{
    public class Template
    {
        private readonly TemplateItem m_Item;

        public Template(TemplateItem item)
        {
            m_Item = item;
        }

        public ID ID => m_Item.ID;

        public string Name => m_Item.Name;

        public ID StandardValueHolderId => m_Item.StandardValues?.ID ?? ID.Null;

        public ID[] BaseIDs => TemplateItem.BaseIds(m_Item.InnerItem).ToArray();

        public Template[] GetBaseTemplates() => m_Item.BaseTemplates.Select(template => new Template(template)).ToArray();

        /// <summary>True for this template's own id and for the id of any template it inherits from.</summary>
        public bool InheritsFrom(string templateId)
        {
            if (!ID.TryParse(templateId, out var id))
            {
                return false;
            }
            var seen = new HashSet<ID>();
            var pending = new Stack<TemplateItem>(new[] { m_Item });
            while (pending.Count > 0)
            {
                var template = pending.Pop();
                if (template.ID == id) return true;
                if (!seen.Add(template.ID)) continue;
                foreach (var baseTemplate in template.BaseTemplates) pending.Push(baseTemplate);
            }
            return false;
        }

        public TemplateField[] GetFields(bool includeBaseFields)
        {
            return (includeBaseFields ? m_Item.Fields : m_Item.OwnFields).Select(field => new TemplateField(field)).ToArray();
        }
    }
}
