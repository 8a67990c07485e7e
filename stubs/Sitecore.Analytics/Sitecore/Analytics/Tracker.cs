// Stand-in for the host's Sitecore.Analytics.Tracker: the visitor's tracker (one visitor for the whole stand-in), the older tracker data and the definitions; StartTracking records each request as a page, and each page event recorded is written to the host's log.
using System;
using System.Linq;
using log4net;
using Sitecore.Analytics.Configuration;
using Sitecore.Analytics.Data.DataAccess.DataSets;
using Sitecore.Analytics.Data.Items;
using Sitecore.Analytics.Pipelines.InitializeTracker;
using Sitecore.Marketing.Definitions;
using Sitecore.Pipelines;

namespace Sitecore.Analytics
{
  public static class Tracker
  {
    /// <summary>The current tracker; null until tracking starts while analytics is on.</summary>
    public static ITracker Current { get; set; }

    public static DefinitionItems DefinitionItems { get; } = new DefinitionItems();

    public static MarketingDefinitions MarketingDefinitions { get; } = new MarketingDefinitions(DefinitionItems);

    /// <summary>Older tracker API: whether tracking is on, and the visit data it records.</summary>
    public static bool IsActive { get; set; }

    public static VisitorDataSet DataContext { get; private set; }

    public static VisitorDataSet.VisitsRow CurrentVisit => DataContext?.Visits.LastOrDefault();

    public static VisitorDataSet.PagesRow CurrentPage => DataContext?.Pages.LastOrDefault();

    /// <summary>
    /// The host calls this when a request starts: while analytics is on and no startAnalytics processor aborts, opens
    /// the visit on first use, records the request as a page (in both tracker APIs) and runs the initializeTracker pipeline.
    /// </summary>
    public static void StartTracking(string url, Guid itemId)
    {
      var start = new PipelineArgs();
      if (!AnalyticsSettings.Enabled || Run("startAnalytics", start).Aborted)
      {
        return;
      }
      var tracker = Current ?? (Current = new DefaultTracker());
      tracker.Interaction.CreatePage(url, itemId);
      tracker.StartTracking();
      DataContext = DataContext ?? new VisitorDataSet();
      DataContext.NewPage(CurrentVisit ?? DataContext.NewVisit(), url, itemId);
      IsActive = true;
      Run("initializeTracker", new InitializeTrackerArgs { Session = tracker.Session });
    }

    /// <summary>Writes a page event the tracker records to the host's log.</summary>
    internal static void LogPageEvent(string name, string data, Guid itemId)
    {
      LogManager.GetLogger(typeof(Tracker)).Info($"Page event \"{name}\" recorded: data \"{data}\", item {itemId:B}");
    }

    private static PipelineArgs Run(string pipelineName, PipelineArgs args)
    {
      CorePipeline.Run(pipelineName, args, false);
      return args;
    }

    /// <summary>Ends the visit in both tracker APIs; the next request starts a new one.</summary>
    public static void EndVisit()
    {
      Current?.EndVisit(false);
      Current = null;
      DataContext = null;
      IsActive = false;
    }
  }
}
