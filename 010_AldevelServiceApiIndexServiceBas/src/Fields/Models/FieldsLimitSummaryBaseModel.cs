/*
 * Compares field counts with the license limit: instance, organization and unused field totals.
 */
namespace Aldevel.Service.Api.IndexServiceBase.Fields.Models
{
  internal class FieldsLimitSummaryBaseModel
  {
    internal int LicenseFieldsLimit { get; set; }
    internal int InstanceFieldsCount { get; set; }
    internal int OrganizationFieldsCount { get; set; }
    internal int UnusedFieldsCount { get; set; }
  }
}
