namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>
  /// Represents the values of the body indexing configuration.
  /// </summary>
  public class BodyIndexingConfigurationValues
  {
    /// <summary>
    /// Gets or sets the type of body indexing to perform.
    /// </summary>
    public BodyIndexingConfigurationType BodyIndexingType { get; set; }
  }
}
