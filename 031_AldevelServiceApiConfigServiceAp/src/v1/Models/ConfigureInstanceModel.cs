namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// The model used to configure a Aldevel for Sitecore instance.
  /// </summary>
  public class ConfigureInstanceModel
  {
    /// <summary>
    /// Each section is a separate object; any section that is not sent stays null.
    /// </summary>
    public OrganizationModel Organization { get; set; }

    public SitecoreCredentialsModel SitecoreCredentials { get; set; }

    public DocumentOptionsModel DocumentOptions { get; set; }

    /// <summary>
    /// Documented through the section models' own comments.
    /// </summary>
    public FarmModel Farm { get; set; }

    /// <summary>
    /// The proxying preferences containing the option to whether or not bypass proxying on the Aldevel for Sitecore Api.
    /// </summary>
    public ProxyModel Proxy { get; set; }
  }
}
