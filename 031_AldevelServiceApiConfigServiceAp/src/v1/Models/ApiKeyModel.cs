using Aldevel.Framework.CNL;

namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// An API key.
  /// </summary>
  public class ApiKeyModel
  {
    /// <summary>
    /// The API key.
    /// </summary>
    public string Value { get; internal set; }

    /// <summary>
    /// Description of the API key.
    /// </summary>
    public string Description { get; internal set; }

    /// <summary>
    /// The display name.
    /// </summary>
    public string DisplayName { get; internal set; }

    /// <summary>
    /// The id.
    /// </summary>
    public string Id { get; internal set; }
  }
}
