/*
 * Inspects Sitecore jobs through IJobManager and the current context job, and tags jobs by adding
 * status messages. Category checks compare case-insensitively. Message checks use either substring
 * matching (ContainsMessage) or case-insensitive whole-string matching (HasMessage). The tagging
 * methods write the same strings that the query methods search for, so a job is recognized only
 * after it has been tagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.Jobs
{
   public class JobUtilities : IJobUtilities
   {
      private readonly ISitecoreContext m_SitecoreContext;
      private readonly IJobManager m_JobManager;

      /// <summary>
      /// The default constructor uses the live Sitecore context and the job manager singleton. The
      /// second constructor allows substitutes.
      /// </summary>
      public JobUtilities() : this(new SitecoreContextWrapper(), JobManagerProvider.GetInstance())
      {
      }

      public JobUtilities(ISitecoreContext p_SitecoreContext, IJobManager p_JobManager)
      {
         Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
         Precondition.NotNull(p_JobManager, () => p_JobManager);

         m_SitecoreContext = p_SitecoreContext;
         m_JobManager = p_JobManager;
      }

      /// <summary>
      /// Uses a case-sensitive substring test, so any message that contains p_Message counts. A job
      /// without a status or messages yields false.
      /// </summary>
      public bool ContainsMessage(IJob p_Job, string p_Message)
      {
         Precondition.NotNull(p_Job, () => p_Job);
         var result = false;
         if (p_Job.Status?.Messages != null)
         {
            result = p_Job.Status.Messages.Cast<string>().Any(message => message.Contains(p_Message));
         }
         return result;
      }

      public bool IsCleanUpUnusedResourcesJobRunnning()
      {
         // Needs both a CleanUp category and the cleanup message, so other CleanUp jobs are
         // ignored.
         return m_JobManager.GetJobs().Any(job =>
            job.Category.EqualsIgnoreCase("CleanUp") &&
            ContainsMessage(job, "Clean up unused resources.")
         );
      }

      public bool IsInstallJobRunning()
      {
         return m_JobManager.GetJobs().Any(job => job.Category.EqualsIgnoreCase("Install"));
      }

      public bool IsIndexingJobRunning()
      {
         return m_JobManager.GetJobs().Any(job => job.Category.EqualsIgnoreCase("Indexing"));
      }

      /// <summary>
      /// Matches jobs tagged by TagCurrentJobAsIndexingUpdateJob(p_IndexName). Because the test is
      /// a substring test, "web" also matches "Aldevel Update Job for website". No state filter is
      /// applied.
      /// </summary>
      public bool IsUpdateJobRunning(string p_IndexName)
      {
         return m_JobManager.GetJobs().Any(job => ContainsMessage(job, FormatUpdateJobForIndex(p_IndexName)));
      }

      public bool IsRebuildJobRunning()
      {
         // Any job whose messages contain "Index Rebuild" counts, whatever the index, including
         // jobs tagged by TagCurrentJobAsRebuildJob.
         return m_JobManager.GetJobs().Any(job => ContainsMessage(job, "Index Rebuild"));
      }

      public bool IsRefreshJobRunning(string p_IndexName)
      {
         Precondition.NotEmpty(p_IndexName, () => p_IndexName);

         // Counts only jobs in the Initializing or Running state whose messages contain the
         // index's refresh prefix.
         return FindRunningRefreshJobs(p_IndexName).Any();
      }

      public bool IsRefreshJobRunning(string p_IndexName, string p_Path)
      {
         Precondition.NotEmpty(p_IndexName, () => p_IndexName);
         Precondition.NotEmpty(p_Path, () => p_Path);

         // The refresh jobs are first narrowed by substring. The path message must then equal the
         // expected text exactly, ignoring case. For index "master" and path "/sitecore/content",
         // the message must be "Index Refresh for master starting at /sitecore/content".
         return FindRunningRefreshJobs(p_IndexName).Any(job => HasMessage(job, $"Index Refresh for {p_IndexName} starting at {p_Path}"));
      }

      public bool IsRefreshJobQueued(string p_IndexName, string p_Path)
      {
         Precondition.NotEmpty(p_IndexName, () => p_IndexName);
         Precondition.NotEmpty(p_Path, () => p_Path);

         // Same message test as the running check, but restricted to jobs in the Queued state.
         return FindQueuedRefreshJobs(p_IndexName).Any(job => HasMessage(job, $"Index Refresh for {p_IndexName} starting at {p_Path}"));
      }

      public bool IsCurrentJobARebuildJob(string p_IndexName)
      {
         Precondition.NotEmpty(p_IndexName, () => p_IndexName);

         var job = m_SitecoreContext.GetCurrentJob();

         // Returns false outside a job context, where the current job is null.
         return job != null && ContainsMessage(job, FormatRebuildJobForIndex(p_IndexName));
      }

      public bool IsCurrentJobAnIndexingUpdateJob()
      {
         var job = m_SitecoreContext.GetCurrentJob();

         // A substring test, so it matches both tagging overloads. "Aldevel Update Job for web"
         // contains "Aldevel Update Job".
         return job != null && ContainsMessage(job, "Aldevel Update Job");
      }

      public bool IsCurrentJobAnInstallJob()
      {
         var job = m_SitecoreContext.GetCurrentJob();

         return job != null && job.Category.EqualsIgnoreCase("Install");
      }

      /// <summary>
      /// Does nothing when no job is current. Otherwise it adds the tag that
      /// IsCurrentJobAnIndexingUpdateJob looks for.
      /// </summary>
      public void TagCurrentJobAsIndexingUpdateJob()
      {
         var job = m_SitecoreContext.GetCurrentJob();

         job?.AddMessage("Aldevel Update Job");
      }

      public void TagCurrentJobAsIndexingUpdateJob(string p_IndexName)
      {
         Precondition.NotEmpty(p_IndexName, () => p_IndexName);

         var job = m_SitecoreContext.GetCurrentJob();

         // Writes the per-index tag that IsUpdateJobRunning searches all jobs for.
         job?.AddMessage(FormatUpdateJobForIndex(p_IndexName));
      }

      private string FormatUpdateJobForIndex(string p_IndexName)
      {
         return $"Aldevel Update Job for {p_IndexName}";
      }

      public void TagCurrentJobAsRebuildJob(string p_IndexName)
      {
         Precondition.NotEmpty(p_IndexName, () => p_IndexName);

         var job = m_SitecoreContext.GetCurrentJob();

         // The rebuild tag is matched by IsCurrentJobARebuildJob and, through its "Index Rebuild"
         // prefix, by IsRebuildJobRunning.
         job?.AddMessage(FormatRebuildJobForIndex(p_IndexName));
      }

      private string FormatRebuildJobForIndex(string p_IndexName)
      {
         return $"Index Rebuild for {p_IndexName}";
      }

      /// <summary>
      /// Filters by message first and then by state. The query is deferred, so the job list is read
      /// only when the result is enumerated.
      /// </summary>
      private IEnumerable<IJob> FindRunningRefreshJobs(string p_IndexName)
      {
         return m_JobManager.GetJobs()
            .Where(job => JobHasRefreshForIndexMessage(job, p_IndexName))
            .Where(JobIsRunning);
      }

      private bool JobHasRefreshForIndexMessage(IJob p_Job, string p_IndexName)
      {
         return ContainsMessage(p_Job, $"Index Refresh for {p_IndexName}");
      }

      private bool JobIsRunning(IJob p_Job)
      {
         // Initializing counts as running, so a refresh job that is just starting is already
         // reported.
         return p_Job.Status.State == JobState.Initializing || p_Job.Status.State == JobState.Running;
      }

      private IEnumerable<IJob> FindQueuedRefreshJobs(string p_IndexName)
      {
         return m_JobManager.GetJobs().Where(job => ContainsMessage(job, $"Index Refresh for {p_IndexName}") && job.Status.State == JobState.Queued);
      }

      /// <summary>
      /// Whole-message comparison, ignoring case. A missing status or message list yields false.
      /// </summary>
      private bool HasMessage(IJob p_Job, string p_Message)
      {
         return p_Job.Status?.Messages != null && p_Job.Status.Messages.Cast<string>().Any(message => message.EqualsIgnoreCase(p_Message));
      }
   }
}
