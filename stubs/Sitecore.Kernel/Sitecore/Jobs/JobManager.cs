// Stand-in for the host's Sitecore.Jobs.JobManager: starts background jobs on the thread pool and lists them.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Sitecore.Jobs
{
    public static class JobManager
    {
        private static readonly List<Job> s_Jobs = new List<Job>();

        [ThreadStatic]
        private static Job s_CurrentJob;

        public static IEnumerable<Job> GetJobs()
        {
            lock (s_Jobs)
            {
                return s_Jobs.ToArray();
            }
        }

        public static Job GetCurrentJob()
        {
            return s_CurrentJob;
        }

        public static Job Start(JobOptions options)
        {
            var job = new Job(options);
            lock (s_Jobs)
            {
                // Finished jobs leave the list only when a later job starts; in Sitecore a
                // finished job stays listed for its options' AfterLife.
                s_Jobs.RemoveAll(existing => existing.IsDone);
                s_Jobs.Add(job);
            }
            ThreadPool.QueueUserWorkItem(state =>
            {
                s_CurrentJob = job;
                try
                {
                    job.Run();
                }
                finally
                {
                    s_CurrentJob = null;
                }
            });
            return job;
        }
    }
}
