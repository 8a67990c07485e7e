using Aldevel.AdminService.AdminService;
using Aldevel.Framework.TopResults;

namespace Aldevel.AbstractLayer.TopResults
{
  /// <summary>
  /// Interface that defines the behavior to implement in order to compare a CES Top result with a Sitecore top result.
  /// </summary>
  public interface ITopResultComparer
  {
    /// <summary>
    /// Determines whether the specified object array is equal. The conditions are: Collection, Query, QueryName, QueryOverride and QueryLangageOverride properties must match
    /// </summary>
    /// <param name="p_SitecoreTopResult">The sitecore top result.</param>
    /// <param name="p_CesTopResult">The CES top result.</param>
    /// <returns>Whether the specified top results are equal.</returns>
    bool AreEqual(TopResultItem p_SitecoreTopResult, TopResultEntry p_CesTopResult);
  }
}
