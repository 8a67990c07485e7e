// Stand-in for the host's Sitecore.ContentSearch.FieldReaders.FieldReader: reads an indexable field's value in the form the index stores.
namespace Sitecore.ContentSearch.FieldReaders
{
    public abstract class FieldReader
    {
        public string FieldTypeName { get; set; }

        public abstract object GetFieldValue(IIndexableDataField field);

        public virtual string GetIndexFieldName(IIndexableDataField field)
        {
            return field.Name;
        }
    }
}
