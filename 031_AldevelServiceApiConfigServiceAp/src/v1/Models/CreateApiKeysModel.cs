/*
 * Request body naming an organization, its platform endpoint, an access token and a name suffix
 * for new API keys.
 */
namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// CreateApiKeys input model.
  /// </summary>
  public class CreateApiKeysModel
  {
    public string AccessToken { get; set; }

    public string OrganizationId { get; set; }

    public string PlatformEndpoint { get; set; }

    public string NameSuffix { get; set; }
  }
}
