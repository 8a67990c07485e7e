/*
 * Declares the clean-up entry point, which takes the names of indexes and a delay before clean-up.
 */
using System.Collections.Generic;
using Aldevel.CloudPlatformClientBase;

namespace Aldevel.CloudPlatformClient.CleanUpAfterRebuild
{
  public interface ICleanUpAfterRebuildPerformer
  {
    void ExecuteCleanUp(IEnumerable<string> p_IndexesNames, int p_DelayBeforeCleanUp);
  }
}
