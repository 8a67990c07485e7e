namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// GetSitecoreCredentials output model.
  /// </summary>
  public class GetSitecoreCredentialsResponse
  {
    /// <summary>
    /// Only the user name is returned; no password field exists on this model.
    /// </summary>
    public string Username { get; internal set; }
  }
}
