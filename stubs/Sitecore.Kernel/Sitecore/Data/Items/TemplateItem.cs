// Stand-in for the host's Sitecore.Data.Items.TemplateItem: a template is an item; its sections hold its field items, "__Base template" lists its bases.
using System.Collections.Generic;
using System.Linq;

namespace Sitecore.Data.Items
{
    public class TemplateItem
    {
        public const string STANDARD_VALUES_NAME = "__Standard Values";

        public TemplateItem(Item innerItem)
        {
            InnerItem = innerItem;
        }

        public Item InnerItem { get; }

        public ID ID => InnerItem.ID;

        public string Name => InnerItem.Name;

        public string DisplayName => InnerItem.DisplayName;

        public Database Database => InnerItem.Database;

        public TemplateItem[] BaseTemplates => BaseIds(InnerItem)
            .Select(id => Database?.GetItem(id, InnerItem.Language))
            .Where(item => item != null)
            .Select(item => new TemplateItem(item))
            .ToArray();

        public ID[] BaseIDs => BaseIds(InnerItem).ToArray();

        /// <summary>
        /// This stub takes the child item named __Standard Values. Sitecore follows the template's
        /// "__Standard values" field instead, so a holder under another name or place is found
        /// there but not here.
        /// </summary>
        public Item StandardValues => InnerItem.GetChildren().FirstOrDefault(child => child.Name == STANDARD_VALUES_NAME);

        public TemplateSectionItem[] Sections => InnerItem.GetChildren()
            .Where(child => child.TemplateID == TemplateIDs.TemplateSection)
            .Select(child => new TemplateSectionItem(child))
            .ToArray();

        public TemplateFieldItem[] OwnFields => Sections.SelectMany(section => section.InnerItem.GetChildren())
            .Where(child => child.TemplateID == TemplateIDs.TemplateField)
            .Select(child => new TemplateFieldItem(child))
            .ToArray();

        /// <summary>The fields of this template and of all its base templates.</summary>
        public TemplateFieldItem[] Fields
        {
            get
            {
                var seen = new HashSet<ID>();
                var pending = new Queue<TemplateItem>(new[] { this });
                var fields = new List<TemplateFieldItem>();
                while (pending.Count > 0)
                {
                    var template = pending.Dequeue();
                    if (!seen.Add(template.ID)) continue;
                    fields.AddRange(template.OwnFields);
                    foreach (var baseTemplate in template.BaseTemplates) pending.Enqueue(baseTemplate);
                }
                return fields.ToArray();
            }
        }

        internal static IEnumerable<ID> BaseIds(Item item) => item[FieldIDs.BaseTemplate]
            .Split('|')
            .Where(ID.IsID)
            .Select(ID.Parse);

        public static implicit operator TemplateItem(Item item) => item == null ? null : new TemplateItem(item);

        public static implicit operator Item(TemplateItem template) => template?.InnerItem;
    }
}
