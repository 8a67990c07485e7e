namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>Represents the configuration of the search provider farm name.</summary>
  public class FarmNameConfigurationValue
  {
    /// <summary>Gets or sets the farm name value.</summary>
    public string FarmName { get; set; }
  }
}
