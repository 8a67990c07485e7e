/*
 * Chooses the IFieldReader to use for a given indexable data field.
 */
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.FieldReaders
{
  public interface IFieldReaderFactory
  {
    IFieldReader GetFieldReader(IIndexableDataField p_DataField);
  }
}
