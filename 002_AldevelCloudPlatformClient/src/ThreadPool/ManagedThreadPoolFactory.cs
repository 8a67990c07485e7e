/*
 * Creates managed thread pools that share one thread-context factory. By default this is a new
 * ThreadContextFactory; the internal constructor lets another factory be supplied.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
	public class ManagedThreadPoolFactory : IManagedThreadPoolFactory
	{
		private readonly IThreadContextFactory m_ThreadContextFactory;

		public ManagedThreadPoolFactory() : this(new ThreadContextFactory())
		{
		}

		internal ManagedThreadPoolFactory(IThreadContextFactory p_ThreadContextFactory)
		{
			Precondition.NotNull(p_ThreadContextFactory, () => p_ThreadContextFactory);
			m_ThreadContextFactory = p_ThreadContextFactory;
		}

		/// <summary>
		/// Each call returns a new pool. The thread limit is passed on without being checked here.
		/// </summary>
		public IManagedThreadPool CreateManagedThreadPool(int p_MaximumNumberOfThreads)
		{
			return new ManagedThreadPool(m_ThreadContextFactory, p_MaximumNumberOfThreads);
		}
	}
}
