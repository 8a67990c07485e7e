/*
 * Records rebuild progress for each index as phase, status and message updates, and returns or
 * resets that index's rebuild summary.
 */
namespace Aldevel.Framework.Rebuild
{
  internal interface IRebuildStatusReporter
  {
    void ReportRebuildStatusUpdate( string p_IndexName, RebuildPhase p_RebuildPhase, RebuildPhaseStatus p_RebuildPhaseStatus, string p_Message );
    IndexRebuildSummary GetIndexRebuildSummary( string p_IndexName );
    IndexRebuildSummary ResetRebuildSummary( string p_IndexName );
  }
}
