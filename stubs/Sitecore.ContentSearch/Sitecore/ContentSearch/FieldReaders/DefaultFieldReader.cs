// Stand-in for the host's Sitecore.ContentSearch.FieldReaders.DefaultFieldReader: the field's value as it is.
namespace Sitecore.ContentSearch.FieldReaders
{
    public class DefaultFieldReader : FieldReader
    {
        public override object GetFieldValue(IIndexableDataField field)
        {
            return field.Value;
        }
    }
}
