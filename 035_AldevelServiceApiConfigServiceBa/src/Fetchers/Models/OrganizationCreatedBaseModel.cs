/*
 * Carries the identifier returned for a newly created organization.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models
{
  [ExcludeFromCodeCoverage]
  internal class OrganizationCreatedBaseModel
  {
    public string OrganizationId { get; set; }
  }
}
