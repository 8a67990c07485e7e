using Aldevel.Framework.Jobs;
using Aldevel.Service.Api.IndexServiceBase.Indexes.Models;

namespace Aldevel.Service.Api.IndexServiceBase.Indexes
{
  /// <summary>
  /// Starts index jobs and applies crawler edits.
  /// </summary>
  internal interface IIndexActionsHandler
  {
    /// <summary>
    /// Launches a job to rebuild given the index name. This does not rebuild the analytic index
    /// </summary>
    /// <param name="p_IndexName">The index name to rebuild</param>
    JobState StartRebuild(string p_IndexName);

    /// <summary>
    /// Launches a job to refresh given the index name. This does not rebuild the analytic index
    /// </summary>
    /// <param name="p_IndexName">The index name to refresh</param>
    /// <param name="p_Path">The path to refresh</param>
    JobState StartRefresh(string p_IndexName, string p_Path);

    /// <summary>
    /// Edit config.xml given a parameterized crawler. May restart the index
    /// </summary>
    /// <param name="p_ParameterModel">new value of crawler</param>
    /// <param name="p_BaseModel">old value of crawler</param>
    /// <param name="p_IndexName">index name of crawler</param>
    CrawlerBaseModel EditCrawler(CrawlerBaseModel p_ParameterModel, CrawlerBaseModel p_BaseModel, string p_IndexName);

    /// <summary>
    /// Synchronizes indexes
    /// </summary>
    void SynchronizeIndexes();
  }
}
