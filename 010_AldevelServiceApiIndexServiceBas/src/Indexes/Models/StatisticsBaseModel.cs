/*
 * Snapshot of an index's rebuild timing and document count, copied from the provider statistics
 * when the fetcher converts an index.
 */
namespace Aldevel.Service.Api.IndexServiceBase.Indexes.Models
{
  using System;

  internal class StatisticsBaseModel
  {
    public bool IsRebuildInProgress { get; internal set; }
    public DateTime? LastRebuildDate { get; internal set; }
    public TimeSpan? LastRebuildDuration { get; internal set; }
    public DateTime? LastRebuildEndDate { get; internal set; }
    public long NumberOfDocuments { get; internal set; }
  }
}
