using Aldevel.AdminService.AdminService;
using Aldevel.Framework.CNL;
using Aldevel.Framework.TopResults;

namespace Aldevel.AbstractLayer.TopResults
{
  /// <summary>
  /// Implementation of <see cref="ITopResultComparer" />.
  /// </summary>
  public class TopResultComparer : ITopResultComparer
  {
    private readonly ICommonTopResultHasher m_TopResultHasher;

    /// <summary>
    /// Initializes a new instance of the <see cref="TopResultComparer" /> class.
    /// </summary>
    /// <param name="p_TopResultHasher">The top result hasher.</param>
    public TopResultComparer(ICommonTopResultHasher p_TopResultHasher)
    {
      Precondition.NotNull(() => p_TopResultHasher);
      m_TopResultHasher = p_TopResultHasher;
    }

    /// <summary>
    /// Compares specified Sitecore and CES top results and tells if they are equivalent regarding the features used.
    /// </summary>
    /// <param name="p_SitecoreTopResult">The Sitecore top result.</param>
    /// <param name="p_CesTopResult">The CES top result.</param>
    /// <returns><c>true</c> if specified top results are equivalent regarding the features used; <c>false</c> otherwise.</returns>
    public bool AreEqual(TopResultItem p_SitecoreTopResult, TopResultEntry p_CesTopResult)
    {
      Precondition.NotNull(() => p_SitecoreTopResult);
      Precondition.NotNull(() => p_CesTopResult);
      // Equal hashes are taken as equal content; a collision would make a real change be skipped
      // unless a forced synchronization is requested.
      int sitecoreTopResultHashCode = m_TopResultHasher.GetHashCode(p_SitecoreTopResult);
      int cesTopResultHashCode = m_TopResultHasher.GetHashCode(p_CesTopResult);
      return sitecoreTopResultHashCode == cesTopResultHashCode;
    }
  }
}
