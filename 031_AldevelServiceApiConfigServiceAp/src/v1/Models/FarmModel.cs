namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// The model used to configure farms.
  /// </summary>
  public class FarmModel
  {
    /// <summary>
    /// Only the name is accepted as input.
    /// </summary>
    public string Name { get; set; }

  }
}
