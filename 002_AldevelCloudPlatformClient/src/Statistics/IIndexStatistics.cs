using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.SearchProvider.Licensing.Logging;

namespace Aldevel.CloudPlatformClient.Statistics
{
  /// <summary>
  /// Source statistics and configuration. Since Clear drops the cached source configuration, call
  /// it after anything changes a source, or the getters may return stale values. Every count is an
  /// int and refers to a single named source. The documents-to-delete count is separate from the
  /// document count.
  /// </summary>
  public interface IIndexStatistics
  {
    /// <summary>
    /// clear cached source configuration
    /// </summary>
    void Clear();

    /// <summary>
    /// Gets a source configuration.
    /// </summary>
    /// <param name="p_SourceName">Source name</param>
    /// <returns></returns>
    CloudSourceConfig GetSourceConfig(string p_SourceName);

    /// <summary>
    /// Gets the source statistics.
    /// </summary>
    /// <param name="p_SourceName">Source name</param>
    /// <returns></returns>
    SourceStatistics GetSourceStatistics(string p_SourceName);

    /// <summary>
    /// Gets the number of unique fields.
    /// </summary>
    /// <param name="p_SourceName">Source name</param>
    /// <returns></returns>
    int GetNumberOfFields(string p_SourceName);
 
    /// <summary>
    /// Gets the source number of documents.
    /// </summary>
    /// <param name="p_SourceName">Source name</param>
    /// <returns></returns>
    int GetNumberOfDocuments(string p_SourceName);

    /// <summary>
    /// Gets the source number of documents to delete.
    /// </summary>
    /// <param name="p_SourceName">Source name</param>
    /// <returns></returns>
    int GetNumberOfDocumentsToDelete(string p_SourceName);
  }
}
