// Stand-in for the host's Sitecore.Analytics.ITracker: the visitor's tracker (contact, session, interaction, current page).
using Sitecore.Analytics.Tracking;

namespace Sitecore.Analytics
{
  public interface ITracker
  {
    Contact Contact { get; }

    Session Session { get; }

    ICurrentPageContext CurrentPage { get; }

    CurrentInteraction Interaction { get; }

    bool IsActive { get; set; }

    TrackerSamplingBase Sampling { get; }

    void EndTracking();

    void EndVisit(bool clearVisitor);

    void StartTracking();
  }
}
