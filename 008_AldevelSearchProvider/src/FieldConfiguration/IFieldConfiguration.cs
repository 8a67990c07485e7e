namespace Aldevel.SearchProvider.FieldConfiguration
{
  /// <summary>
  /// Represents the configuration for a field.
  /// </summary>
  public interface IFieldConfiguration
  {
    /// <summary>
    /// Name of the configured field, as matched against indexable data fields.
    /// </summary>
    string FieldName { get; }

    string FieldTypeName { get; }

    bool IndexAllField { get; }
  }
}
