/*
 * Stands in for the Sitecore analytics tracker when tracking cannot be used. IsActive reads false,
 * and every other member, including the IsActive setter, throws xDBTrackerUnavailableException.
 * Callers should check IsActive before using anything else.
 */
using Sitecore.Analytics;
using Sitecore.Analytics.Tracking;

namespace Aldevel.Analytics.xDB
{
    public class UnavailablexDBTracker : Sitecore.Analytics.ITracker
    {
        #region ITracker Members

        public Sitecore.Analytics.Tracking.Contact Contact
        {
            get { throw new xDBTrackerUnavailableException(); }
        }

        public Sitecore.Analytics.Tracking.Session Session
        {
            get { throw new xDBTrackerUnavailableException(); }
        }

        public Sitecore.Analytics.Tracking.ICurrentPageContext CurrentPage
        {
            get { throw new xDBTrackerUnavailableException(); }
        }

        public Sitecore.Analytics.Tracking.CurrentInteraction Interaction
        {
            get { throw new xDBTrackerUnavailableException(); }
        }

        public bool IsActive
        {
            // This getter is the only member that does not throw, so it is how callers can detect
            // this tracker without catching exceptions.
            get { return false; }
            set { throw new xDBTrackerUnavailableException(); }
        }

        public TrackerSamplingBase Sampling
        {
            get { throw new xDBTrackerUnavailableException(); }
        }

        /// <summary>
        /// Starting and ending tracking also throw rather than doing nothing, so any code that
        /// tries to track fails at once.
        /// </summary>
        public void EndTracking()
        {
            throw new xDBTrackerUnavailableException();
        }

        public void EndVisit(bool clearVisitor)
        {
            throw new xDBTrackerUnavailableException();
        }

        public void StartTracking()
        {
            throw new xDBTrackerUnavailableException();
        }

        #endregion
    }
}
