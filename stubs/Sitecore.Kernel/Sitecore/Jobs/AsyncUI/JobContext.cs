// Stand-in for the host's Sitecore.Jobs.AsyncUI.JobContext: the running background job's link to the shell page that started it.
namespace Sitecore.Jobs.AsyncUI
{
    public static class JobContext
    {
        public static Job Job => JobManager.GetCurrentJob();

        public static MessageQueue MessageQueue => Job?.MessageQueue;

        /// <summary>Queues a shell message (e.g. a command name) that the page sends back when it takes the job's messages.</summary>
        public static void SendMessage(string message)
        {
            MessageQueue.PutMessage(new SendMessageMessage(message));
        }

        private class SendMessageMessage : IMessage
        {
            private readonly string m_Message;

            public SendMessageMessage(string message)
            {
                m_Message = message;
            }

            public void Execute()
            {
                Context.ClientPage.ClientResponse.SendMessage(m_Message);
            }
        }
    }
}
