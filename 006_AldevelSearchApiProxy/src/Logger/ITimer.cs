/*
 * An expiry check that Reset restarts; Timer measures it against a fixed interval.
 */
namespace Aldevel.Search.Api.Proxy.Logger
{
    public interface ITimer
    {
        bool IsExpired();

        void Reset();
    }
}
