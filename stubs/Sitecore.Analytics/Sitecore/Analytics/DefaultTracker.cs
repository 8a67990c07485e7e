// Stand-in for the host's Sitecore.Analytics.DefaultTracker: the xDB tracker of one visitor; it can't be made while analytics is off.
using System;
using System.Linq;
using Sitecore.Analytics.Configuration;
using Sitecore.Analytics.Tracking;
using Sitecore.Analytics.XConnect.DataAccess.Pipelines.ConvertToXConnectEventPipeline;
using Sitecore.Pipelines;

namespace Sitecore.Analytics
{
  public class DefaultTracker : ITracker
  {
    public DefaultTracker()
    {
      if (!AnalyticsSettings.Enabled)
      {
        throw new InvalidOperationException("Analytics is disabled (setting Xdb.Enabled): the tracker can't be created.");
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

    /// <summary>
    /// Ends and stores the interaction: the convertToXConnectEvent pipeline turns its page events into its xConnect events.
    /// The next interaction starts in a new session, for a new contact when asked.
    /// </summary>
    public void EndVisit(bool clearVisitor)
    {
      Interaction.EndDateTime = DateTime.UtcNow;
      foreach (var pageEvent in Interaction.Pages.SelectMany(page => page.PageEvents))
      {
        var args = new ConvertToXConnectEventPipelineArgs(pageEvent);
        CorePipeline.Run("convertToXConnectEvent", args, false);
        if (args.XConnectEvent != null)
        {
          Interaction.Events.Add(args.XConnectEvent);
        }
      }
      Session = new Session(clearVisitor ? new Contact() : Contact);
    }
  }
}
