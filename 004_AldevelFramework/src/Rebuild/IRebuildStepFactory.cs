/*
 * Creates rebuild steps: either from the current step with a new phase, status and optional
 * message, or as an empty step for a phase.
 */
namespace Aldevel.Framework.Rebuild
{
  internal interface IRebuildStepFactory
  {
    RebuildStep CreateRebuildStep( RebuildStep p_CurrentRebuildStep, RebuildPhase p_NewRebuildPhase, RebuildPhaseStatus p_NewRebuildPhaseStatus, string p_NewMessage = null );
    RebuildStep CreateEmptyRebuildStep( RebuildPhase p_NewRebuildPhase );
  }
}
