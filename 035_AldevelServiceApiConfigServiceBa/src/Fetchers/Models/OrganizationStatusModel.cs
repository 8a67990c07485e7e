/*
 * Organization status: a paused flag with its pause state text, and a flag that disables source
 * creation.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models
{
  [ExcludeFromCodeCoverage]
  internal class OrganizationStatusModel
  {
    public bool IsPaused { get; set; }

    public string PauseState { get; set; }

    public bool DisableSourceCreation { get; set; }
  }
}
