// Stand-in for the host's Sitecore.Eventing.DefaultEventQueueProvider: the newer hosts' event queue, the same queue as EventManager's.
namespace Sitecore.Eventing
{
    public class DefaultEventQueueProvider
    {
        public void QueueEvent<TEvent>(TEvent @event)
        {
            EventManager.QueueEvent(@event);
        }
    }
}
