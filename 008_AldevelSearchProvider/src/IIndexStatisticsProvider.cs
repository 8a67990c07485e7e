using Aldevel.Framework.SearchService;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Gives the statistics of an index.
  /// </summary>
  public interface IIndexStatisticsProvider
  {
    IndexStatistics GetIndexStatistics();
  }
}
