/*
 * Declares the contract for getting a select method from a composite query; the interface is
 * marked obsolete.
 */
using System;
using Sitecore.ContentSearch.Linq.Methods;

namespace Aldevel.SearchProvider.LinqBase
{
  /// <summary>
  /// Resolves the select method.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public interface ISelectMethodResolver
  {
    SelectMethod GetSelectMethod(AldevelCompositeQuery p_Query);
  }
}
