using Sitecore.Analytics;
using Sitecore.Analytics.DataAccess;
using Sitecore.Analytics.Tracking;

namespace Aldevel.Analytics.xDB
{
  /// <summary>
  /// Class to calls when Sitecore xDB tracker is unavailable (either not connected or an error occured while connecting.)
  /// </summary>
  public class UnavailablexDBTracker : Sitecore.Analytics.ITracker
  {
    /// <summary>
    /// Gets the current contact.
    /// </summary>
    /// <value>
    /// The current contact.
    /// </value>
    public Contact Contact
    {
      // Every member throws except the IsActive getter, so code that checks IsActive first never
      // reaches these throws.
      get { throw new xDBTrackerUnavailableException(); }
    }

    /// <summary>
    /// Gets the current session context.
    /// </summary>
    /// <value>
    /// The current session context.
    /// </value>
    public ISessionContext Context
    {
      get { throw new xDBTrackerUnavailableException(); }
    }

    /// <summary>
    /// Gets the current session.
    /// </summary>
    /// <value>
    /// The current session.
    /// </value>
    public Session Session
    {
      get { throw new xDBTrackerUnavailableException(); }
    }

    /// <summary>
    /// Gets the current page context.
    /// </summary>
    /// <value>
    /// The current page context.
    /// </value>
    public ICurrentPageContext CurrentPage
    {
      get { throw new xDBTrackerUnavailableException(); }
    }

    /// <summary>
    /// Gets the current interaction context.
    /// </summary>
    /// <value>
    /// The current interaction context.
    /// </value>
    public CurrentInteraction Interaction
    {
      get { throw new xDBTrackerUnavailableException(); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether current tracker is active.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
    /// </value>
    public bool IsActive
    {
      get
      {
        // Always false, so callers can detect a missing tracker without catching an exception.
        return false;
      }

      set
      {
        // Setting activity has no meaning without a tracker, so it throws like the other members.
        throw new xDBTrackerUnavailableException();
      }
    }

    /// <summary>
    /// Gets the system health.
    /// </summary>
    /// <value>
    /// The system health.
    /// </value>
    public SystemHealthBase SystemHealth
    {
      get { throw new xDBTrackerUnavailableException(); }
    }

    /// <summary>
    /// Gets the sampling.
    /// </summary>
    /// <value>
    /// The sampling.
    /// </value>
    public TrackerSamplingBase Sampling
    {
      get { throw new xDBTrackerUnavailableException(); }
    }

    /// <summary>
    /// Finishes tracking. This stops the timer.
    ///             This method is obsolete and has no effect on the behaviour of the tracker. It will be deprecated in a future version.
    /// </summary>
    public void EndTracking()
    {
      // Throws even though the real method has no effect, so any use of this tracker beyond
      // IsActive fails loudly.
      throw new xDBTrackerUnavailableException();
    }

    /// <summary>
    /// Ends current visit and stores it.
    /// </summary>
    /// <param name="clearVisitor">if set to <c>true</c> [clear visitor].</param>
    public void EndVisit( bool clearVisitor )
    {
      throw new xDBTrackerUnavailableException();
    }

    /// <summary>
    /// Starts tracking. This starts a timer that triggers the tracking.
    ///             This method is obsolete and has no effect on the behavior of the tracker. It will be deprecated in a future version.
    /// </summary>
    public void StartTracking()
    {
      throw new xDBTrackerUnavailableException();
    }
  }
}
