/*
 * Creates managed thread pools, with the caller setting each pool's thread limit.
 */
using Aldevel.CloudPlatformClientBase.ThreadPool;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
  public interface IManagedThreadPoolFactory
  {
    IManagedThreadPool CreateManagedThreadPool(int p_MaximumNumberOfThreads);
  }
}
