namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// Defines limits on the creation of item in the content of an
  /// organization based on the subscribed license of that organization. The limitation is defined for each available content.
  /// </summary>
  public class ContentLimitsModel
  {
    /// <summary>
    /// Gets the maximum number of security provider sources that can be
    /// created in an organization.
    /// </summary>
    public long NumberOfSecurityProviders { get; internal set; }
  }
}
