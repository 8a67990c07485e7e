namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// The model used to force an Aldevel for Sitecore instance activation process.
  /// </summary>
  public class ActivateInstanceModel
  {
    /// <summary>
    /// Nullable so an omitted value can be told apart from false.
    /// </summary>
    public bool? Force { get; set; }
  }
}
