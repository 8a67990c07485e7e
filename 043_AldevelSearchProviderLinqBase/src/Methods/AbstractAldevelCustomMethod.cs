using System.Collections.Generic;
using Aldevel.Framework;
using Aldevel.Framework.SearchService;
using Sitecore.ContentSearch.Linq;
using Sitecore.ContentSearch.Linq.Methods;

namespace Aldevel.SearchProvider.LinqBase.Methods
{
  /// <summary>
  /// Abstract Aldevel custom method using the Kernel namespace.
  /// </summary>
  public abstract class AbstractAldevelCustomMethod : GetResultsMethod, IAldevelCustomResultsMethod
  {
    #region IAldevelCustomResultsMethod Members
    /// <summary>
    /// Receives the projected documents together with the raw query results, so the return type can
    /// be shaped freely by each method.
    /// </summary>
    public abstract object ProcessResults<TDocument>(IEnumerable<TDocument> p_ProcessedResults, QueryResults p_QueryResults);
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="AbstractAldevelCustomMethod"/> class.
    /// </summary>
    protected AbstractAldevelCustomMethod()
      : base(GetResultsOptions.Default)
    {
    }
  }
}
