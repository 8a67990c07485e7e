namespace Aldevel.CloudPlatformClient.ThreadPool
{
  /// <summary>
  /// A unit of work. The argument is passed as object, so implementations must cast it to the
  /// context type they expect.
  /// </summary>
  public interface IThreadHandler
  {
    /// <summary>
    /// Processes the specified thread context object.
    /// </summary>
    /// <param name="p_ThreadContext">The thread context object.</param>
    void Process(object p_ThreadContext);
  }
}
