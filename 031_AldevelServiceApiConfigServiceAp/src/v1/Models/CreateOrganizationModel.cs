/*
 * Request body with the access token, name and platform endpoint for creating an organization.
 */
using Aldevel.Service.Api.Framework.Swagger.ModelFilters;

namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// CreateOrganization input model.
  /// </summary>
  public class CreateOrganizationModel
  {
    public string AccessToken { get; set; }

    public string Name { get; set; }

    public string PlatformEndpoint { get; set; }

    /// <summary>
    /// Marked ExcludeFromSwagger, keeping Template out of the documented model.
    /// </summary>
    [ExcludeFromSwagger]
    public string Template { get; set; }
  }
}
