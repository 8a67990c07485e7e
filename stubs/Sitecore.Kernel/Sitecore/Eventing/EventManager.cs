// Stand-in for the host's Sitecore.Eventing.EventManager: the queue of remote events for the other instances of the host; this single instance only keeps them.
using System.Collections.Concurrent;

namespace Sitecore.Eventing
{
    public static class EventManager
    {
        private static readonly ConcurrentQueue<object> s_Queue = new ConcurrentQueue<object>();

        public static void QueueEvent<TEvent>(TEvent @event)
        {
            s_Queue.Enqueue(@event);
        }
    }
}
