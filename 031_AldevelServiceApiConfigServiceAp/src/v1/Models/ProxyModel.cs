namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// The proxying preferences containing the option to whether or not bypass proxying on the Aldevel for Sitecore Api.
  /// </summary>
  public class ProxyModel
  {
    /// <summary>
    /// Nullable so an omitted preference can be told apart from false.
    /// </summary>
    public bool? BypassAldevelForSitecoreProxy { get; set; }
  }
}
