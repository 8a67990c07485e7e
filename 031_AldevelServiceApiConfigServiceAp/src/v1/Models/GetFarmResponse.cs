namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// GetFarm output model.
  /// </summary>
  public class GetFarmResponse
  {
    /// <summary>
    /// EffectiveName is reported separately from the configured Name, so the two may differ.
    /// </summary>
    public string Name { get; internal set; }
    public string EffectiveName { get; internal set; }
  }
}
