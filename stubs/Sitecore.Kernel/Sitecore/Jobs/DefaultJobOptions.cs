// Stand-in for the host's Sitecore.Jobs.DefaultJobOptions: the newer hosts' job options; JobManager.Start takes them as it takes JobOptions.
namespace Sitecore.Jobs
{
    public class DefaultJobOptions : JobOptions
    {
        public DefaultJobOptions(string jobName, string category, string siteName, object obj, string methodName, object[] parameters)
            : base(jobName, category, siteName, obj, methodName, parameters)
        {
        }
    }
}
