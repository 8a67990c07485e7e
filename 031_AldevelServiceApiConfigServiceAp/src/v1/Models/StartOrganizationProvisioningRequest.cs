namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// StartOrganizationProvisioning input model.
  /// </summary>
  public class StartOrganizationProvisioningRequest
  {
    /// <summary>
    /// Aldevel Cloud access token.
    /// </summary>
    public string AccessToken { get; set; }
    
    /// <summary>
    /// Aldevel organization identifier
    /// </summary>
    public string OrganizationId { get; set; }
  }
}
