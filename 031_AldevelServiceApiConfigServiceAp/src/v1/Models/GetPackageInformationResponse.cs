namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// GetPackageInformation output model.
  /// </summary>
  public class GetPackageInformationResponse
  {
    /// <summary>
    /// Copied directly from the package information values.
    /// </summary>
    public string AldevelForSitecoreVersion { get; internal set; }
  }
}
