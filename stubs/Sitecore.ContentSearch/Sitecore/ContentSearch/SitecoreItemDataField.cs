// Stand-in for the host's Sitecore.ContentSearch.SitecoreItemDataField: an item field as an indexable field.
using Sitecore.Data.Fields;

namespace Sitecore.ContentSearch
{
    public class SitecoreItemDataField : IIndexableDataField
    {
        private readonly Field m_Field;

        public SitecoreItemDataField(Field field)
        {
            m_Field = field;
        }

        public object Id => m_Field.ID;

        public string Name => m_Field.Name;

        public string TypeKey => m_Field.Type.ToLowerInvariant();

        public object Value => m_Field.Value;

        // Every item field holds its value as text.
        public System.Type FieldType => typeof(string);

        public Field Field => m_Field;

        public static implicit operator Field(SitecoreItemDataField field) => field?.m_Field;
    }
}
