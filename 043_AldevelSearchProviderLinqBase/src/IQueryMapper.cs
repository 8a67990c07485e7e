using System;
using Sitecore.ContentSearch.Linq.Parsing;

namespace Aldevel.SearchProvider.LinqBase
{
  /// <summary>
  /// Query mapper interface enforcing mapping with a query translator
  /// and a AldevelQuery.
  /// </summary>
  /// <remarks>
  /// This interface will be removed in version 5 of Aldevel for Sitecore.
  /// </remarks>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IQueryMapper
  {
    /// <summary>
    /// Gets or sets the value formatter.
    /// </summary>
    /// <value>
    /// The value formatter.
    /// </value>
    IIndexValueFormatter ValueFormatter { get; set; }

    /// <summary>
    /// Maps the query.
    /// </summary>
    /// <param name="p_Query">The query.</param>
    /// <returns>The <see cref="AldevelCompositeQuery"/> which represents the provided <paramref name="p_Query"/>.</returns>
    AldevelCompositeQuery MapQuery(IndexQuery p_Query);
  }
}
