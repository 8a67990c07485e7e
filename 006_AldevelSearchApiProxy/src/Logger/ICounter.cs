/*
 * A settable integer count with an increment operation; QueryCountLogger implements it.
 */
namespace Aldevel.Search.Api.Proxy.Logger
{
    public interface ICounter
    {
        int Count { get; set; }
        void Increment();
    }
}
