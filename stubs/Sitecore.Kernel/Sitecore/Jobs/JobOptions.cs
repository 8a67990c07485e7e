// Stand-in for the host's Sitecore.Jobs.JobOptions: what a background job runs (a method of an object) and under which name, category and site.
namespace Sitecore.Jobs
{
    public class JobOptions
    {
        public JobOptions(string jobName, string category, string siteName, object obj, string methodName, object[] parameters)
        {
            JobName = jobName;
            Category = category;
            SiteName = siteName;
            Object = obj;
            MethodName = methodName;
            Parameters = parameters;
        }

        public JobOptions(string jobName, string category, string siteName, object obj, string methodName)
            : this(jobName, category, siteName, obj, methodName, null)
        {
        }

        public string JobName { get; private set; }

        public string Category { get; private set; }

        public string SiteName { get; private set; }

        public object Object { get; private set; }

        public string MethodName { get; private set; }

        public object[] Parameters { get; private set; }
    }
}
