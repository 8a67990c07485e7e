// Stand-in's own base of the host's analytics indexables (contact, contact tag, visit, visit page, visit page event):
// an analytics record crawled into the analytics index, its values given as named fields (e.g. "visit.InteractionId").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sitecore.ContentSearch.Analytics.Models
{
    public abstract class AnalyticsIndexable : IIndexable
    {
        private readonly List<IIndexableDataField> m_Fields;

        protected AnalyticsIndexable(string id, IDictionary<string, object> fields)
        {
            Id = new RecordId(id);
            UniqueId = new RecordUniqueId(GetType().Name.Replace("Indexable", "").ToLowerInvariant() + "|" + id, Id);
            m_Fields = fields.Select(field => (IIndexableDataField) new RecordField(field.Key, field.Value)).ToList();
        }

        public string AbsolutePath => UniqueId.Value.ToString();

        public IIndexableId Id { get; }

        public IIndexableUniqueId UniqueId { get; }

        public string DataSource => "analytics";

        public CultureInfo Culture => CultureInfo.InvariantCulture;

        public IEnumerable<IIndexableDataField> Fields => m_Fields;

        public IIndexableDataField GetFieldByName(string fieldName) => m_Fields.FirstOrDefault(field => string.Equals(field.Name, fieldName, StringComparison.OrdinalIgnoreCase));

        public void LoadAllFields()
        {
        }

        private class RecordId : IIndexableId
        {
            public RecordId(string value)
            {
                Value = value;
            }

            public object Value { get; }

            public override string ToString() => Value.ToString();
        }

        private class RecordUniqueId : IIndexableUniqueId
        {
            public RecordUniqueId(string value, IIndexableId groupId)
            {
                Value = value;
                GroupId = groupId;
            }

            public object Value { get; }

            public IIndexableId GroupId { get; }

            public override string ToString() => Value.ToString();
        }

        private class RecordField : IIndexableDataField
        {
            public RecordField(string name, object value)
            {
                Name = name;
                Value = value;
            }

            public object Id => Name;

            public string Name { get; }

            public string TypeKey => FieldType.Name.ToLowerInvariant();

            public object Value { get; }

            public Type FieldType => Value?.GetType() ?? typeof(string);
        }
    }
}
