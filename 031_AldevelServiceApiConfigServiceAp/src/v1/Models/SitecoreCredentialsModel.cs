namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// The model used to configure Sitecore credentials.
  /// </summary>
  public class SitecoreCredentialsModel
  {
    /// <summary>
    /// Input only; the matching response model returns the user name alone.
    /// </summary>
    public string Username { get; set; }

    public string Password { get; set; }
  }
}
