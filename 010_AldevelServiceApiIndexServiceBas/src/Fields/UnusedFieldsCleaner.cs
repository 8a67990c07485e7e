/*
 * Starts one clean-up job for each index returned by GetDistinctIndexByCommunication. Each job's
 * options come from the job options factory, using fixed name, category and method strings, no
 * arguments, and that index's communication. The job manager then receives and starts each job.
 */
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.Framework.CNL;

namespace Aldevel.Service.Api.IndexServiceBase.Fields
{
  internal class UnusedFieldsCleaner : IUnusedFieldsCleaner
  {
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
    private readonly IJobManager m_JobManager;
    private readonly IJobOptionsFactory m_JobOptionsFactory;

    internal UnusedFieldsCleaner()
      : this(new AldevelIndexFetcher(), JobManagerProvider.GetInstance(), JobOptionsFactoryProvider.GetInstance())
    {
    }

    internal UnusedFieldsCleaner(IAldevelIndexFetcher p_AldevelIndexFetcher, IJobManager p_JobManager, IJobOptionsFactory p_JobOptionsFactory)
    {
      Precondition.NotNull(() => p_AldevelIndexFetcher);
      Precondition.NotNull(() => p_JobManager);
      Precondition.NotNull(() => p_JobOptionsFactory);

      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_JobManager = p_JobManager;
      m_JobOptionsFactory = p_JobOptionsFactory;
    }

    public void StartCleanUpJob()
    {
      // When the fetcher returns no index, no job is started.
      foreach (IProviderIndex providerIndex in m_AldevelIndexFetcher.GetDistinctIndexByCommunication())
      {
        IJobOptions jobOptions = CreateJobOptions(providerIndex);
        m_JobManager.Start(jobOptions);
      }
    }

    private IJobOptions CreateJobOptions(IProviderIndex p_ProviderIndex)
    {
      // The index communication is the only value that differs between jobs, and the argument
      // array is always empty.
      return m_JobOptionsFactory.CreateJobOptions("Clean up unused resources.", "CleanUp", "Aldevel for Sitecore", p_ProviderIndex.IndexCommunication, "CleanUpUnusedResources", new object[0]);
    }
  }
}
