/*
 * Wraps results that were already processed in a typed QueryResults, carrying over the metadata of
 * the untyped query results so callers receive both together.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework;
using Aldevel.Framework.SearchService;

namespace Aldevel.SearchProvider.LinqBase.Methods
{
  /// <summary>
  /// Processes the query results into <see cref="QueryResults"/>.
  /// </summary>
  public class GetAldevelQueryResultsMethod : AbstractAldevelCustomMethod
  {
    /// <summary>
    /// ToList enumerates the processed sequence here, so any deferred work runs before the object
    /// is returned.
    /// </summary>
    public override object ProcessResults<TResult>(IEnumerable<TResult> p_ProcessedResults, QueryResults p_QueryResults)
    {
      // Only Results comes from the processed items; every other property set here is copied from
      // p_QueryResults.
      return new QueryResults<TResult>()
      {
        Results = p_ProcessedResults.ToList(),
        QueryCorrections = p_QueryResults.QueryCorrections,
        Debug = p_QueryResults.Debug,
        Duration = p_QueryResults.Duration,
        Exception = p_QueryResults.Exception,
        GroupByResults = p_QueryResults.GroupByResults,
        IndexDuration = p_QueryResults.IndexDuration,
        OriginalQueryResults = p_QueryResults.OriginalQueryResults,
        TotalCount = p_QueryResults.TotalCount,
        TotalCountFiltered = p_QueryResults.TotalCountFiltered
      };
    }
  }
}
