namespace Aldevel.Framework.Configuration
{
  /// <summary>
  /// A class that contains information on a facet
  /// </summary>
  public class FacetConfiguration
  {
    /// <summary>
    /// Gets or sets the name of the field that the facets are computed on. This value must match a field
    /// name in your Aldevel index
    /// </summary>
    public string FieldName { get; set; }

    /// <summary>
    /// If specified, this indicates the number of values the facet always displays in the interface.
    /// </summary>
    public int? NumberOfValues { get; set; }

    /// <summary>
    /// Gets or sets the injection depth.
    /// </summary>
    public int? InjectionDepth { get; set; }
  }
}
