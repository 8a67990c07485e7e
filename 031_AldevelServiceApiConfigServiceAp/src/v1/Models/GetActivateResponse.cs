namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// GetActivateResponse output model.
  /// </summary>
  public class GetActivateResponse
  {
    /// <summary>
    /// True if Aldevel for Sitecore is already activated.
    /// </summary>
    public bool IsActivated { get; internal set; }
  }
}
