using System;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Mvc.Models.Resolvers
{
  /// <summary>
  /// Contract for finding the field that sets a search's default order.
  /// </summary>
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IDefaultSortResolver
  {
    /// <summary>
    /// Returns the full name of the field which is the default sort field for a given search
    /// </summary>
    /// <param name="p_SortField">The current sort's field value</param>
    /// <returns>When found, the full name of the field which defines the default order for the search;
    /// Else, the sort field passed in parameter</returns>
    string GetDefaultSortField(string p_SortField, ISitecoreContext p_SitecoreContext);
  }
}
