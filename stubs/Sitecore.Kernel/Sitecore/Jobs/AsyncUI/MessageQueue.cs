// Stand-in for the host's Sitecore.Jobs.AsyncUI.MessageQueue: the messages a background job queues for its user interface, which takes them in order.
using System.Collections.Concurrent;

namespace Sitecore.Jobs.AsyncUI
{
    public class MessageQueue
    {
        private readonly ConcurrentQueue<IMessage> m_Messages = new ConcurrentQueue<IMessage>();

        public void PutMessage(IMessage message)
        {
            m_Messages.Enqueue(message);
        }

        public IMessage GetMessage()
        {
            IMessage message;
            return m_Messages.TryDequeue(out message) ? message : null;
        }
    }
}
