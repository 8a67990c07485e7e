/*
 * Organization identifier, display name, region and license in one model. Every property is
 * internal, so the model is visible only within this assembly.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models
{
  [ExcludeFromCodeCoverage]
  internal class OrganizationInfoBaseModel
  {
    #region Properties

    internal string OrganizationId { get; set; }

    internal string OrganizationDisplayName { get; set; }

    internal LicenseBaseModel License { get; set; }

    internal string Region { get; set; }

    #endregion
  }
}
