using System;
using System.Linq.Expressions;
using Sitecore.ContentSearch.Linq.Nodes;
using Sitecore.ContentSearch.Linq.Parsing;

namespace Aldevel.SearchProvider.LinqBase
{
  /// <summary>
  /// Query expression parser interface, used to allow specific parsing for
  /// methods without forcing it all the way into the query mapper.
  /// </summary>
  /// <remarks>
  /// This interface will be removed in version 5 of Aldevel for Sitecore.
  /// </remarks>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IExpressionParser
  {
    /// <summary>
    /// Parses the specified expression.
    /// </summary>
    /// <param name="p_Expression">The expression.</param>
    IndexQuery Parse( Expression p_Expression );
  }
}
