// Stand-in for the host's Sitecore.Collections.FieldCollection: the fields of an item, from its template (with base templates) and its stored values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;

namespace Sitecore.Collections
{
    public class FieldCollection : IEnumerable<Field>
    {
        /// <summary>Standard fields (and the Type and Shared fields of template field items) found by name even where a template doesn't list them.</summary>
        private static readonly Dictionary<string, ID> s_StandardFields = new Dictionary<string, ID>(StringComparer.OrdinalIgnoreCase)
        {
            { "__Base template", FieldIDs.BaseTemplate },
            { "__Display name", FieldIDs.DisplayName },
            { "__Sortorder", FieldIDs.Sortorder },
            { "__Created", FieldIDs.Created },
            { "__Created by", FieldIDs.CreatedBy },
            { "__Updated", FieldIDs.Updated },
            { "__Updated by", FieldIDs.UpdatedBy },
            { "__Revision", FieldIDs.Revision },
            { "__Renderings", FieldIDs.LayoutField },
            { "Type", new ID("{93407697-521B-4825-A277-2EF9E32CA1C8}") },
            { "Shared", new ID("{A7ACDEBD-A5B9-478C-80EE-4BBC8FC875FA}") },
        };

        private readonly Item m_Item;

        public FieldCollection(Item item)
        {
            m_Item = item;
        }

        public int Count => FieldIds.Count();

        public Field this[ID fieldId] => fieldId != null && (FieldIds.Contains(fieldId) || s_StandardFields.ContainsValue(fieldId)) ? new Field(fieldId, m_Item) : null;

        public Field this[string name]
        {
            get
            {
                if (ID.TryParse(name, out var id))
                {
                    return this[id];
                }
                var field = TemplateFields.FirstOrDefault(candidate => candidate.Name.Equals(name ?? "", StringComparison.OrdinalIgnoreCase));
                if (field != null)
                {
                    return new Field(field.ID, m_Item);
                }
                return s_StandardFields.TryGetValue(name ?? "", out id)
                    ? new Field(id, m_Item)
                    : this.FirstOrDefault(candidate => candidate.Name.Equals(name ?? "", StringComparison.OrdinalIgnoreCase));
            }
        }

        public static string GetStandardFieldName(ID fieldId) => s_StandardFields.FirstOrDefault(pair => pair.Value == fieldId).Key;

        /// <summary>
        /// Does nothing in this stub, because the enumeration below already lists every template
        /// field; in Sitecore, ReadAll loads the fields the collection has not read yet, so that
        /// enumerating it afterwards yields all of them.
        /// </summary>
        public void ReadAll()
        {
        }

        public IEnumerator<Field> GetEnumerator() => FieldIds.Select(id => new Field(id, m_Item)).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private IEnumerable<TemplateFieldItem> TemplateFields => m_Item.Template?.Fields ?? new TemplateFieldItem[0];

        private IEnumerable<ID> FieldIds => TemplateFields.Select(templateField => templateField.ID).Concat(m_Item.StoredFieldIds).Distinct();
    }
}
