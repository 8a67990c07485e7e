using System;
using System.Collections.Concurrent;
using System.Linq;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Jobs;

namespace Aldevel.Framework.Rebuild
{
  /// <summary>
  /// This class manages the global rebuild state.
  /// </summary>
  class RebuildStatusReporter : IRebuildStatusReporter
  {
    /// <summary>
    /// Static, so every reporter instance and thread shares one summary per index name.
    /// </summary>
    static private readonly ConcurrentDictionary<string, IndexRebuildSummary> s_IndexRebuildSummaries = new ConcurrentDictionary<string, IndexRebuildSummary>();

    private readonly IRebuildStepFactory m_RebuildStepFactory;
    private readonly IJobUtilities m_JobUtilities;

    internal RebuildStatusReporter() : this(new RebuildStepFactory(), new JobUtilities())
    {
    }

    internal RebuildStatusReporter(IRebuildStepFactory p_RebuildStepFactory, IJobUtilities p_JobUtilities)
    {
      Precondition.NotNull(p_RebuildStepFactory, () => p_RebuildStepFactory);
      Precondition.NotNull(p_JobUtilities, () => p_JobUtilities);

      m_RebuildStepFactory = p_RebuildStepFactory;
      m_JobUtilities = p_JobUtilities;
    }

    /// <summary>
    /// Reports a status update for a specific phase of the rebuild
    /// </summary>
    /// <param name="p_IndexName">Index name</param>
    /// <param name="p_RebuildPhase">Rebuild phase</param>
    /// <param name="p_RebuildPhaseStatus">Rebuild phase status</param>
    /// <param name="p_Message">A message to output to help diagnostics</param>
    public void ReportRebuildStatusUpdate(string p_IndexName, RebuildPhase p_RebuildPhase, RebuildPhaseStatus p_RebuildPhaseStatus, string p_Message)
    {
      Precondition
        .NotEmpty(p_IndexName, () => p_IndexName)
        ;

      // Updates from any job other than this index's rebuild job are dropped silently.
      if (m_JobUtilities.IsCurrentJobARebuildJob(p_IndexName))
      {
        var _CurrentRebuildSummary = GetIndexRebuildSummary(p_IndexName);
        // The phase key is always present, since every default summary holds a step for each
        // RebuildPhase value.
        var _CurrentRebuildStep = _CurrentRebuildSummary.RebuildSteps[p_RebuildPhase];
        var _NewRebuildStep = m_RebuildStepFactory.CreateRebuildStep(_CurrentRebuildStep, p_RebuildPhase, p_RebuildPhaseStatus, p_Message);
        // The step is replaced, not changed in place. The factory carries the start time over from
        // the previous step.
        _CurrentRebuildSummary.RebuildSteps[p_RebuildPhase] = _NewRebuildStep;
      }
    }

    /// <summary>
    /// Resets the rebuild states to "ToDo"
    /// </summary>
    public IndexRebuildSummary ResetRebuildSummary(string p_IndexName)
    {
      return s_IndexRebuildSummaries[p_IndexName] = CreateDefaultIndexRebuildSummary();
    }

    /// <summary>
    /// Gets the rebuild summary for an index
    /// </summary>
    public IndexRebuildSummary GetIndexRebuildSummary(string p_IndexName)
    {
      // Under contention the default may be built more than once, but only one copy is stored and
      // returned.
      return s_IndexRebuildSummaries.GetOrAdd(p_IndexName, indexName => CreateDefaultIndexRebuildSummary());
    }

    /// <summary>
    /// Creates a default Rebuild Summary.
    /// </summary>
    private IndexRebuildSummary CreateDefaultIndexRebuildSummary()
    {
      var _RebuildSteps = new ConcurrentDictionary<RebuildPhase, RebuildStep>();
      foreach (RebuildPhase _Phase in Enum.GetValues(typeof(RebuildPhase)).Cast<RebuildPhase>())
      {
        _RebuildSteps[_Phase] = m_RebuildStepFactory.CreateEmptyRebuildStep(_Phase);
      }

      return new IndexRebuildSummary
      {
        RebuildSteps = _RebuildSteps
      };
    }

    /// <summary>
    /// Clears the summaries of every index, since the store is static.
    /// </summary>
    internal void ResetSummaries()
    {
      s_IndexRebuildSummaries.Clear();
    }
  }
}
