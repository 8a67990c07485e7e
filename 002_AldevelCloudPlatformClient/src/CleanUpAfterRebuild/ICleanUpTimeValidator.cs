using System;
using Sitecore.ContentSearch;

namespace Aldevel.CloudPlatformClient.CleanUpAfterRebuild
{
  /// <summary>
  /// Decides when the post-rebuild clean-up may run. Callers check ShouldCleanUp first and use
  /// GetCleanUpDateTime as the reference point that the hour delay is counted from.
  /// </summary>
  public interface ICleanUpTimeValidator
  {
    /// <summary>
    /// Validate whether it is safe to perform the clean up operation.
    /// </summary>
    /// <param name="p_SearchIndex"><see cref="ISearchIndex"/> object for a given index.</param>
    /// <param name="p_DelayBeforeCleanUp">Delay in hours before calling the <see cref="ICleanUpIndexAfterRebuildPerformer"/></param>
    /// <returns><value>true</value> if clean up operation should be performed. <value>false</value> if not.</returns>
    bool ShouldCleanUp(ISearchIndex p_SearchIndex, int p_DelayBeforeCleanUp);

    /// <summary>
    /// Gets the DateTime since the rebuild has ended.
    /// </summary>
    /// <param name="p_SearchIndex"><see cref="ISearchIndex"/> object for a given index.</param>
    /// <returns>Returns clean up <see cref="DateTime"/> object.</returns>
    DateTime GetCleanUpDateTime(ISearchIndex p_SearchIndex);
  }
}
