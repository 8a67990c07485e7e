using Aldevel.Service.Api.Framework.Swagger.ModelFilters;

namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// The organization status (including its pause status).
  /// </summary>
  public class GetOrganizationStatusResponse
  {
    /// <summary>
    /// True if the organization is paused.
    /// </summary>
    public bool IsPaused { get; internal set; }

    /// <summary>
    /// The organization pause transition state.
    /// </summary>
    [PossibleValuesSwagger("ACTIVE")]
    [PossibleValuesSwagger("IDLE")]
    [PossibleValuesSwagger("PAUSING")]
    [PossibleValuesSwagger("PAUSED")]
    [PossibleValuesSwagger("RESUMING")]
    [PossibleValuesSwagger("PAUSING_FAILED")]
    [PossibleValuesSwagger("RESUMING_FAILED")]
    public string PauseState { get; internal set; }

    /// <summary>
    /// Gets whether the organization is allowed to create any source rights.
    /// This means the organization is either on a cloud file system version, or simply does not allow the creation of more sources.
    /// </summary>
    public bool DisableSourceCreation { get; internal set; }
  }
}
