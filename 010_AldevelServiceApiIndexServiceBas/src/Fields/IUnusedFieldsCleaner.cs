namespace Aldevel.Service.Api.IndexServiceBase.Fields
{
  /// <summary>
  /// Interface to describe the job enqueueing system
  /// </summary>
  internal interface IUnusedFieldsCleaner
  {
    /// <summary>
    /// Enqueue one job to update the field usage reference file.
    /// </summary>
    void StartCleanUpJob();
  }
}
