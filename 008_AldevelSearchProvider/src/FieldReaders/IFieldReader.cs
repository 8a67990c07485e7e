/*
 * Reads a data field's value and the name used for it in the index.
 */
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.FieldReaders
{
  public interface IFieldReader
  {
    object GetFieldValue(IIndexableDataField p_Field);

    string GetIndexFieldName(IIndexableDataField p_Field);
  }
}
