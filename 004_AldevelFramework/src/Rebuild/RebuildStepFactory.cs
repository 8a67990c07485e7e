using System;

using Aldevel.Framework.Rebuild;

namespace Aldevel.Framework.Rebuild
{
  class RebuildStepFactory : IRebuildStepFactory
  {
    public RebuildStep CreateRebuildStep(RebuildStep p_CurrentRebuildStep, RebuildPhase p_NewRebuildPhase, RebuildPhaseStatus p_NewRebuildPhaseStatus, string p_NewMessage = null)
    {
      RebuildStep _NewRebuildStep = new RebuildStep
      {
        Name = Enum.GetName(typeof(RebuildPhase), p_NewRebuildPhase),
        Status = p_NewRebuildPhaseStatus,
        Message = p_NewMessage,
        StartedTime = p_CurrentRebuildStep.StartedTime
      };
      // All times are UTC.
      DateTime _CurrentDateTime = DateTime.UtcNow;

      // Check to see if started time is supposed to be updated. Started Time is updated if the rebuild step is todo
      // and we are now in progress.
      if (p_CurrentRebuildStep.Status == RebuildPhaseStatus.ToDo && p_NewRebuildPhaseStatus == RebuildPhaseStatus.InProgress)
      {
        _NewRebuildStep.StartedTime = _CurrentDateTime;
      }

      // Check to see if last updated time is supposed to get updated. Last updated time is updated as long as rebuild step has changed
      if (p_NewRebuildPhaseStatus != RebuildPhaseStatus.ToDo)
      {
        _NewRebuildStep.LastUpdated = _CurrentDateTime;
      }

      return _NewRebuildStep;
    }

    public RebuildStep CreateEmptyRebuildStep(RebuildPhase p_NewRebuildPhase)
    {
      // No times are set, so both stay null until the first reported change.
      return new RebuildStep
      {
        Name = Enum.GetName(typeof(RebuildPhase), p_NewRebuildPhase),
        Status = RebuildPhaseStatus.ToDo
      };
    }
  }
}
