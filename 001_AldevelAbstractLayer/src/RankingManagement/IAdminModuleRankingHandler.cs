using System.Collections.Generic;

namespace Aldevel.AbstractLayer.RankingManagement
{
  /// <summary>
  /// Represents a CES administration module capable of handling the ranking operations
  /// </summary>
  public interface IAdminModuleRankingHandler
  {
    /// <summary>
    /// Updates the ranking.
    /// </summary>
    /// <param name="p_RankingIgnoredFields">Fields in the collection will be ignored during the ranking process.</param>
    void UpdateRanking(IList<string> p_RankingIgnoredFields);
  }
}
