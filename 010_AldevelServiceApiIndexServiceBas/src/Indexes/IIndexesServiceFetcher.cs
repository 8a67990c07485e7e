using Aldevel.SearchProvider;
using Aldevel.Service.Api.IndexServiceBase.Indexes.Models;

namespace Aldevel.Service.Api.IndexServiceBase.Indexes
{
  /// <summary>
  /// Index listings, rebuild status and document limits.
  /// </summary>
  internal interface IIndexesServiceFetcher
  {
    /// <summary>
    /// Get indexes
    /// </summary>
    IndexesBaseModel GetAldevelIndexes();

    /// <summary>
    /// Get the rebuild status of an index
    /// </summary>
    string GetRebuildStatus(IProviderIndex p_Index);

    /// <summary>
    /// Gets documents limits for the sitecore instance.
    /// </summary>
    DocumentsLimitSummaryBaseModel GetDocumentsLimitSummary();
  }
}
