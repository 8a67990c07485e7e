namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// The model containing both API keys of a given organization.
  /// </summary>
  public class ApiKeysModel
  {
    /// <summary>
    /// The configuration API key.
    /// </summary>
    public ApiKeyModel ConfigurationApiKey { get; internal set; }

    /// <summary>
    /// The search API key.
    /// </summary>
    public ApiKeyModel SearchApiKey { get; internal set; }
  }
}
