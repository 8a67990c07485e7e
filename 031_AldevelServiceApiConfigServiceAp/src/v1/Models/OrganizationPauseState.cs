/*
 * Defines string constants for organization pause states, and each constant's value equals its own
 * name. Nothing here checks or orders transitions between the states.
 */
namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  public static class OrganizationPauseState
  {
    public const string ACTIVE = "ACTIVE";

    public const string IDLE = "IDLE";

    public const string PAUSING = "PAUSING";

    public const string PAUSED = "PAUSED";

    public const string RESUMING = "RESUMING";

    public const string PAUSING_FAILED = "PAUSING_FAILED";

    public const string RESUMING_FAILED = "RESUMING_FAILED";
  }
}
