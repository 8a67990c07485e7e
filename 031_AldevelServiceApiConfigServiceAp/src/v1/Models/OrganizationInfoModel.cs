namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// The model containing information about organization ids and display names.
  /// </summary>
  public class OrganizationInfoModel
  {
    /// <summary>
    /// The organization id (key).
    /// </summary>
    public string OrganizationId { get; internal set; }

    /// <summary>
    /// The organization display name.
    /// </summary>
    public string OrganizationDisplayName { get; internal set; }

    /// <summary>
    /// License information for that organization.
    /// </summary>
    public LicenseModel License { get; internal set; }

    /// <summary>
    /// Region (i.e. CanadaCentral, etc)
    /// </summary>
    public string Region { get; internal set; }
  }
}
