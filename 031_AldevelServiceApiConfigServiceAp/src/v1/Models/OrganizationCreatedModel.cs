namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// An organization that has been created by the ConfigService.
  /// </summary>
  public class OrganizationCreatedModel
  {
    /// <summary>
    /// The created organization id.
    /// </summary>
    public string OrganizationId { get; set; }
  }
}
