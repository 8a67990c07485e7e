using System.Collections.Generic;

using Aldevel.Framework.Rebuild;

namespace Aldevel.Framework.Rebuild
{
  /// <summary>
  /// This class stores the rebuild state for each step
  /// </summary>
  class IndexRebuildSummary
  {
    /// <summary>
    /// RebuildPhase is the local phase (populate, merge, optimize, finalize)
    /// </summary>
    public IDictionary<RebuildPhase, RebuildStep> RebuildSteps { get; set; }
  }
}
