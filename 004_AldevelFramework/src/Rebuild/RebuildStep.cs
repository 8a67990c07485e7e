using System;

using Aldevel.Framework.Rebuild;

namespace Aldevel.Framework.Rebuild
{
  /// <summary>
  /// This class stores the Rebuild state for a given phase of the Rebuild
  /// </summary>
  class RebuildStep
  {
    /// <summary>
    /// The RebuildPhase enum name of this step.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Status of the rebuild for this phase
    /// </summary>
    public RebuildPhaseStatus Status { get; set; }

    /// <summary>
    /// Message for the rebuild step, that can be displayed to an end-user
    /// </summary>
    public string Message { get; set; }

    /// <summary>
    /// Last time the Rebuild Step was updated
    /// </summary>
    public DateTime? LastUpdated { get; set; }

    public DateTime? StartedTime { get; set; }
  }
}
