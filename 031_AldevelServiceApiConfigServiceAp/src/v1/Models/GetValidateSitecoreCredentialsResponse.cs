namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// GetValidateSitecoreCredentials output model.
  /// </summary>
  public class GetValidateSitecoreCredentialsResponse
  {
    /// <summary>
    /// True when the supplied Sitecore credentials were accepted.
    /// </summary>
    public bool Valid { get; internal set; }
  }
}
