/*
 * Pairs the licence's document limit with the organisation's current cloud document count.
 */
namespace Aldevel.Service.Api.IndexServiceBase.Indexes.Models
{
  internal class DocumentsLimitSummaryBaseModel
  {
    internal long LicenseDocumentLimit { get; set; }
    internal long OrganizationDocumentCount { get; set; }
  }
}
