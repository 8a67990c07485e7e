namespace Aldevel.Framework.Rebuild
{
  internal enum RebuildPhaseStatus
  {
    InProgress,
    Done,
    DoneWithWarnings,
    ToDo,
    InError
  }
}
