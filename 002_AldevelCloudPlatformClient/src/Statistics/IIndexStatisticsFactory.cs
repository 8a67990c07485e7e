using Aldevel.CloudPlatformClientBase;

namespace Aldevel.CloudPlatformClient.Statistics
{
  /// <summary>
  /// Creates an index statistics object for one client. Its cache belongs to that instance.
  /// </summary>
  public interface IIndexStatisticsFactory
  {
    /// <summary>
    /// Creates the index statistics.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The cloud platform client.</param>
    /// <returns></returns>
    IIndexStatistics CreateIndexStatistics(ICloudPlatformClient p_CloudPlatformClient);
  }
}
