/*
 * Organization settings returned to callers: the id, the platform, indexing, usage analytics, API
 * and push upload URLs, and whether source creation is disabled.
 */
namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// GetOrganization output model.
  /// </summary>
  public class GetOrganizationResponse
  {
    public string OrganizationId { get; internal set; }
    public string PlatformEndpointUrl { get; internal set; }
    public string IndexingEndpointUrl { get; internal set; }
    public string UsageAnalyticsEndpointUrl { get; internal set; }
    public string ApiEndpointUrl { get; internal set; }
    public string PushApiUploadUrl { get; internal set; }
    /// <summary>
    /// Non-nullable here, unlike the bool? of the same name in OrganizationModel, so an unset value
    /// reads as false.
    /// </summary>
    public bool DisableSourceCreation { get; internal set; }
  }
}
