using System;
using Sitecore.ContentSearch.Linq.Common;

namespace Aldevel.SearchProvider.LinqBase
{
  /// <summary>
  /// Query expression parser provider interface, used to allow specific parsing for
  /// methods without forcing it all the way into the query mapper.
  /// </summary>
  /// <remarks>
  /// This interface will be removed in version 5 of Aldevel for Sitecore.
  /// </remarks>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IExpressionParserProvider
  {
    /// <summary>
    /// Gets the type of query parser for the specified method.
    /// </summary>
    IExpressionParser GetExpressionParser(Type p_ElementType, Type p_ItemType, FieldNameTranslator p_FieldNameTranslator);
  }
}
