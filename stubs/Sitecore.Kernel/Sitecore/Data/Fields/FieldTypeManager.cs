// Stand-in for the host's Sitecore.Data.Fields.FieldTypeManager: the typed view of a field by its type name; null for a type it doesn't know.
using System;
using System.Collections.Generic;
using Sitecore.Tasks;

namespace Sitecore.Data.Fields
{
    public static class FieldTypeManager
    {
        /// <summary>
        /// The field types are a fixed table here, while the host reads its field type mapping from
        /// configuration.
        /// </summary>
        private static readonly Dictionary<string, Func<Field, CustomField>> s_Types = new Dictionary<string, Func<Field, CustomField>>(StringComparer.OrdinalIgnoreCase)
        {
            { "Single-Line Text", field => new TextField(field) },
            { "Multi-Line Text", field => new TextField(field) },
            { "Number", field => new TextField(field) },
            { "Integer", field => new TextField(field) },
            { "Rich Text", field => new HtmlField(field) },
            { "Checkbox", field => new CheckboxField(field) },
            { "Date", field => new DateField(field) },
            { "Datetime", field => new DateField(field) },
            { "Multilist", field => new MultilistField(field) },
            { "Treelist", field => new MultilistField(field) },
            { "Checklist", field => new MultilistField(field) },
            { "Tags", field => new DelimitedField(field, '|') },
            { "Droplink", field => new LookupField(field) },
            { "Grouped Droplink", field => new GroupedDroplinkField(field) },
            { "Droptree", field => new ReferenceField(field) },
            { "Droplist", field => new ValueLookupField(field) },
            { "Grouped Droplist", field => new GroupedDroplistField(field) },
            { "Image", field => new ImageField(field) },
            { "File", field => new FileField(field) },
            { "General Link", field => new LinkField(field) },
            { "Internal Link", field => new InternalLinkField(field) },
            { "Layout", field => new LayoutField(field) },
            { "Rules", field => new XmlField(field) },
            { "Template Field Source", field => new TemplateFieldSourceField(field) },
            { "Schedule", field => new ScheduleField(field) },
        };

        public static CustomField GetField(Field field)
        {
            return field != null && s_Types.TryGetValue(field.Type, out var create) ? create(field) : null;
        }
    }
}
