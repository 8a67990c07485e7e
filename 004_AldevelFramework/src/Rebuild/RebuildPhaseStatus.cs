/*
 * Statuses a rebuild phase can report; InProgress and Inprogress are separate members with
 * separate values.
 */
namespace Aldevel.Framework.Rebuild
{
  internal enum RebuildPhaseStatus
  {
    InProgress,
    Done,
    DoneWithWarnings,
    ToDo,
    InError,
    Inprogress,
    Pending,
    Running,
    Successful,
    Success,
    Skipped,
    Failure,
    Error,
    Information,
    Unknown
  }
}
