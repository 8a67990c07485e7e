namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// The response containing the information about the license associated with an organization.
  /// </summary>
  public class LicenseModel
  {
    /// <summary>
    /// Gets the name of the edition of the license, for example "Professional" or
    /// "Enterprise".
    /// </summary>
    public string EditionName { get; internal set; }

    /// <summary>
    /// True if the license is associated with a cloud organization.
    /// </summary>
    public bool IsCloud { get; internal set; }

    /// <summary>
    /// Gets the name of the product, e.g. "Aldevel For Sitecore", "Aldevel Cloud" or
    /// "Aldevel For Developers".
    /// For example, the license edition name "Professional" could refer to the "Aldevel For Developers Professional" license.
    /// </summary>
    public string ProductName { get; internal set; }

    /// <summary>
    /// The type of the license e.g. "Trial" or "Paid".
    /// </summary>
    public string LicenseType { get; internal set; }

    /// <summary>
    /// Defines limits on the creation of items based on the license linked to a given organization for each available content.
    /// </summary>
    public ContentLimitsModel ContentLimits { get; internal set; }
  }
}
