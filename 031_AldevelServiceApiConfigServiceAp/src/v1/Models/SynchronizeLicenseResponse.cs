using Aldevel.Service.Api.Framework.Models;

namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// SynchronizeLicense output model.
  /// </summary>
  public class SynchronizeLicenseResponse : DefaultActionResponse
  {
  }
}
