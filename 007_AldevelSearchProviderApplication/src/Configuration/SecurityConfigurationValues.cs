namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>
  /// Class that contains all the editable values of the Aldevel.SearchProvider.Security.config file.
  /// </summary>
  public class SecurityConfigurationValues
  {
    /// <summary>
    /// Defaults to false when the file has no parseable value.
    /// </summary>
    public bool IsSecureIndexingEnabled { get; set; }
  }
}
