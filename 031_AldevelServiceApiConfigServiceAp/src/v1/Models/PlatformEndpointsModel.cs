/*
 * Holds the five endpoint URLs of a platform. Its setters are internal, so only code in this
 * assembly can set them.
 */
namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// Platform Endpoints input model.
  /// </summary>
  public class PlatformEndpointsModel
  {
    public string PlatformEndpointUrl { get; internal set; }
   
    public string IndexingEndpointUrl { get; internal set; }
   
    public string UsageAnalyticsEndpointUrl { get; internal set; }
   
    public string ApiEndpointUrl { get; internal set; }

    public string PushApiUploadUrl { get; internal set; }
  }
}
