// Stand-in for the host's Sitecore.Jobs.JobStatus: the state and messages of a background job.
namespace Sitecore.Jobs
{
    public class JobStatus : Abstractions.BaseJobStatus
    {
    }
}
