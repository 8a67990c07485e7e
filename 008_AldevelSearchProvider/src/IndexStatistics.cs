/*
 * Holds the index document count and rebuild dates, and infers from the dates whether a rebuild is
 * running.
 */
using System;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Contains statistics about the index.
  /// </summary>
  public class IndexStatistics
  {
    public bool IsRebuildInProgress
    {
      get { return IsFirstRebuildInProgress() || IsNewRebuildInProgress(); }
    }

    public DateTime? LastRebuildDate { get; set; }

    public DateTime? LastRebuildEndDate { get; set; }

    public TimeSpan? LastRebuildDuration { get; set; }

    public long NumberOfDocuments { get; set; }

    private bool IsFirstRebuildInProgress()
    {
      return LastRebuildDate.HasValue && !LastRebuildEndDate.HasValue;
    }

    private bool IsNewRebuildInProgress()
    {
      // For example, a start of 10:00 after an end of 09:00 means running; equal times do not.
      return LastRebuildDate.HasValue && LastRebuildEndDate.HasValue && LastRebuildDate.Value > LastRebuildEndDate.Value;
    }
  }
}
