// Stand-in for the host's Sitecore.Analytics.DefaultTracker: the xDB tracker of one visitor; it can't be made while analytics is off.
using System;
using Sitecore.Analytics.Configuration;
using Sitecore.Analytics.Tracking;

namespace Sitecore.Analytics
{
  public class DefaultTracker : ITracker
  {
    public DefaultTracker()
    {
      if (!AnalyticsSettings.Enabled)
      {
        throw new InvalidOperationException("Analytics is disabled (setting Analytics.Enabled): the tracker can't be created.");
      }
      Session = new Session(new Contact());
    }

    public Contact Contact => Session.Contact;

    public Session Session { get; private set; }

    public ICurrentPageContext CurrentPage => Session.Interaction.CurrentPage;

    public CurrentInteraction Interaction => Session.Interaction;

    public bool IsActive { get; set; }

    public TrackerSamplingBase Sampling => null;

    public void StartTracking()
    {
      IsActive = true;
    }

    public void EndTracking()
    {
    }

    /// <summary>Ends the interaction; the next one starts in a new session, for a new contact when asked.</summary>
    public void EndVisit(bool clearVisitor)
    {
      Interaction.EndDateTime = DateTime.UtcNow;
      Session = new Session(clearVisitor ? new Contact() : Contact);
    }
  }
}
