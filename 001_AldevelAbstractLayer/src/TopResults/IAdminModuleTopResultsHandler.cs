using System.Collections.Generic;
using Aldevel.AdminService.AdminService;
using Aldevel.Framework.TopResults;
using Aldevel.Framework.Configuration;

namespace Aldevel.AbstractLayer.TopResults
{
  /// <summary>
  /// Interface that defines the behavior to implement for handling top results in the admin module.
  /// </summary>
  public interface IAdminModuleTopResultsHandler
  {
    /// <summary>
    /// Updates the top results.
    /// </summary>
    /// <param name="p_TopResults">The top results coming from Sitecore.</param>
    /// <param name="p_UpdatedSourceHashes">The updated source hashes.</param>
    /// <param name="p_ForceToSynchronize">If <see langword="true" />, will re-send all the top results.</param>
    void UpdateTopResults(IEnumerable<TopResultItem> p_TopResults, IEnumerable<string> p_UpdatedSourceHashes, bool p_ForceToSynchronize);
  }
}
