// Stand-in for the host's Sitecore.Abstractions.BaseJob: the newer hosts' view of a background job (see Sitecore.Jobs.Job).
using Sitecore.Jobs.AsyncUI;

namespace Sitecore.Abstractions
{
    public abstract class BaseJob
    {
        protected BaseJob(BaseJobStatus status)
        {
            Status = status;
        }

        public abstract string Category { get; }

        public BaseJobStatus Status { get; private set; }

        public MessageQueue MessageQueue { get; } = new MessageQueue();
    }
}
