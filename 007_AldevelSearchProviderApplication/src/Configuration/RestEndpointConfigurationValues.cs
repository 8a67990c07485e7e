namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>
  /// Class that contains all the editable values of the Aldevel.SearchProvider.CloudRestEndpoint.config file.
  /// All values are string and do not include the double quotes ("").
  /// A null value indicates that no value was found.
  /// </summary>
  public class RestEndpointConfigurationValues
  {
    public string SearchApiUri { get; set; }
    /// <summary>
    /// Not touched by any handler shown here.
    /// </summary>
    public string ApplicationSecret { get; set; }
  }
}
