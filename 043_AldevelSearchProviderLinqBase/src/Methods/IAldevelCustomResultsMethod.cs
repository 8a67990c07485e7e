using System.Collections.Generic;
using Aldevel.Framework.SearchService;

namespace Aldevel.SearchProvider.LinqBase.Methods
{
  /// <summary>
  /// Interface for the custom method used as part of a Aldevel query.
  /// </summary>
  public interface IAldevelCustomResultsMethod
  {
    /// <summary>
    /// Processes the results of the query.
    /// </summary>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="p_ProcessedResults">The results of the processed query.</param>
    /// <param name="p_QueryResults">The original query.</param>
    object ProcessResults<TResult>(IEnumerable<TResult> p_ProcessedResults, QueryResults p_QueryResults);
  }
}
