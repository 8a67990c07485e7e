// Stand-in for the host's Sitecore.Jobs.Job: a background job that calls its options' method, with a status and a message queue.
using System;
using System.Linq;
using Sitecore.Jobs.AsyncUI;

namespace Sitecore.Jobs
{
    /// <summary>
    /// Run calls the first public method matching the options' method name and parameter count,
    /// records a failure's inner message, and ends Finished even on failure.
    /// </summary>
    public class Job : Abstractions.BaseJob
    {
        public Job(JobOptions options)
            : base(new JobStatus { State = JobState.Queued })
        {
            Options = options;
        }

        public JobOptions Options { get; private set; }

        public string Name => Options.JobName;

        public override string Category => Options.Category;

        public new JobStatus Status => (JobStatus)base.Status;

        public bool IsDone => Status.State == JobState.Finished;

        internal void Run()
        {
            Status.State = JobState.Running;
            try
            {
                var parameters = Options.Parameters ?? new object[0];
                Options.Object.GetType().GetMethods().First(method => method.Name == Options.MethodName && method.GetParameters().Length == parameters.Length).Invoke(Options.Object, parameters);
            }
            catch (Exception exception)
            {
                Status.Failed = true;
                Status.Messages.Add((exception.InnerException ?? exception).Message);
            }
            finally
            {
                Status.State = JobState.Finished;
            }
        }
    }
}
