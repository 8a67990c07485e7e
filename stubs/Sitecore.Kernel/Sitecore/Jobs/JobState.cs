// Stand-in for the host's Sitecore.Jobs.JobState: where a background job stands.
namespace Sitecore.Jobs
{
    public enum JobState
    {
        Unknown,
        Initializing,
        Queued,
        Running,
        Finished
    }
}
