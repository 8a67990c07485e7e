/*
 * Input for configuring the organization: its id, both API keys, endpoint URLs and the
 * source-creation flag. Every property has a public setter so a request body can fill it.
 */
using Aldevel.Service.Api.Framework.Swagger.ModelFilters;

namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// The model used to configure a Aldevel for Sitecore organization.
  /// </summary>
  public class OrganizationModel
  {
    public string OrganizationId { get; set; }

    public string ApiKey { get; set; }

    public string SearchApiKey { get; set; }

    public string PlatformEndpointUrl { get; set; }

    public string IndexingEndpointUrl { get; set; }
    
    public string UsageAnalyticsEndpointUrl { get; set; }

    /// <summary>
    /// ApiEndpointUrl and PushApiUploadUrl carry ExcludeFromSwagger, so they are left out of the
    /// documented model.
    /// </summary>
    [ExcludeFromSwagger]
    public string ApiEndpointUrl { get; set; }

    [ExcludeFromSwagger]
    public string PushApiUploadUrl { get; set; } 

    /// <summary>
    /// Nullable, so a request can leave the flag unspecified.
    /// </summary>
    public bool? DisableSourceCreation { get; set; }
  }
}
