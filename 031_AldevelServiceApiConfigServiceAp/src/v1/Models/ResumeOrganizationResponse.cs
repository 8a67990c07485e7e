using Aldevel.Service.Api.Framework.Models;

namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// ResumeOrganization output model.
  /// </summary>
  public class ResumeOrganizationResponse : DefaultActionResponse
  {
  }
}
