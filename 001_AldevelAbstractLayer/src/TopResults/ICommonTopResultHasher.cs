using System.Collections.Generic;
using Aldevel.AdminService.AdminService;
using Aldevel.Framework.TopResults;

namespace Aldevel.AbstractLayer.TopResults
{
  /// <summary>
  /// Defines methods to create unique hashes for top result items or entries and for collections of them.
  /// </summary>
  public interface ICommonTopResultHasher
  {
    /// <summary>
    /// Gets the hash code for a specified CES top result.
    /// </summary>
    /// <param name="p_CesTopResult">The CES top results.</param>
    /// <returns>A hash code for the specified object.</returns>
    int GetHashCode(TopResultEntry p_CesTopResult);

    /// <summary>
    /// Gets the hash code for a collection of CES top results.
    /// </summary>
    /// <param name="p_CesTopResults">An array of CES top results.</param>
    /// <returns>A hash code for the array.</returns>
    int GetHashCode(IEnumerable<TopResultEntry> p_CesTopResults);

    /// <summary>
    /// Gets the hash code for a specified Sitecore top result.
    /// </summary>
    /// <param name="p_SitecoreTopResult">A Sitecore top result.</param>
    /// <returns>A hash code for the specified object.</returns>
    int GetHashCode(TopResultItem p_SitecoreTopResult);

    /// <summary>
    /// Gets the hash code for a collection of Sitecore top results.
    /// </summary>
    /// <param name="p_SitecoreTopResults">An array of Sitecore top results.</param>
    /// <returns>A hash code for the array.</returns>
    int GetHashCode(IEnumerable<TopResultItem> p_SitecoreTopResults);
  }
}
