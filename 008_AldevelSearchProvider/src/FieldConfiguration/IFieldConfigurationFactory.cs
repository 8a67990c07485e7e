using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.FieldConfiguration
{
  /// <summary>
  /// A factory of IFieldConfiguration for indexable data fields
  /// </summary>
  public interface IFieldConfigurationFactory
  {
    /// <summary>
    /// Returns the configuration that applies to the given indexable data field.
    /// </summary>
    IFieldConfiguration GetFieldConfiguration(IIndexableDataField p_IndexableDataField);
  }
}
