namespace Aldevel.Framework.Synchronization
{
    /// <summary>
    /// Exposes basic commands that can be issued to an incrementing poller from the action being taken.
    /// </summary>
    public interface IIncrementingPollerController
    {
        /// <summary>
        /// Resets the poller period.
        /// </summary>
        void Reset();
    }
}
