namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>
  /// Class that contains all the editable values of the Aldevel.SearchProvider.Security.SitecoreCredentials.config file.
  /// All values are string and do not include the double quotes ("").
  /// A null value indicates that no value was found.
  /// </summary>
  public class SitecoreCredentialsConfigurationValues
  {
    /// <summary>
    /// After reading, this holds the encrypted text. Before an update, it holds the plain text,
    /// which gets encrypted.
    /// </summary>
    public string SitecorePassword { get; set; }
    public string SitecoreUsername { get; set; }
  }
}
