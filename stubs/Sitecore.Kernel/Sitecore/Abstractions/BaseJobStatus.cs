// Stand-in for the host's Sitecore.Abstractions.BaseJobStatus: the state and messages of a background job.
using System.Collections.Specialized;
using Sitecore.Jobs;

namespace Sitecore.Abstractions
{
    public abstract class BaseJobStatus
    {
        public StringCollection Messages { get; } = new StringCollection();

        public JobState State { get; set; }

        public bool Failed { get; set; }
    }
}
