namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// GetProxy output model.
  /// </summary>
  public class GetProxyResponse
  {
    /// <summary>
    /// Nullable so an unset preference can be told apart from false.
    /// </summary>
    public bool? BypassAldevelForSitecoreProxy { get; internal set; }
  }
}
