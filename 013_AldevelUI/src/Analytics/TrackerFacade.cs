using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Aldevel.Analytics;
using Aldevel.Analytics.Events;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields.Analytics;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.AutomaticBoosting;
using Aldevel.SearchProvider.Pipelines;
using Aldevel.UI.State;

namespace Aldevel.UI.Analytics
{
  /// <summary>
  /// Facade on top of the Analytics tracker.
  /// </summary>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class TrackerFacade : ITrackerFacade
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// The literal "Search" is matched alongside the mapped event names; names are compared
    /// ignoring case by PageEventNameEqualityComparer.
    /// </summary>
    private static readonly IEnumerable<string> s_SearchEvents = new List<string>
    {
      AnalyticsPageEvent.PersistentSearch.GetSitecorePageEventName(),
      AnalyticsPageEvent.Search.GetSitecorePageEventName(),
      AnalyticsPageEvent.AdvancedSearch.GetSitecorePageEventName(),
      "Search"
    };

    private readonly ISitecoreContext m_SitecoreContext;
    private readonly ITracker m_Tracker;
    private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="p_Tracker">The analytics tracker.</param>
    /// <param name="p_SitecoreContext">The Sitecore context.</param>
    /// <param name="p_PipelineRunnerHandler">The pipeline runner handler.</param>
    public TrackerFacade(ITracker p_Tracker, ISitecoreContext p_SitecoreContext, IPipelineRunnerHandler p_PipelineRunnerHandler)
    {
      Precondition.NotNull(p_Tracker, () => p_Tracker);
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);

      m_Tracker = p_Tracker;
      m_SitecoreContext = p_SitecoreContext;
      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
    }

    /// <summary>
    /// Generates the ranking expression based on the boosting pattern items.
    /// </summary>
    /// <param name="p_FieldNameTranslator">The field name translator.</param>
    /// <param name="p_AutomaticBoostingState">The automatic boosting state from the query builder.</param>
    /// <returns>A list of the ranking expressions.</returns>
    public IEnumerable<string> GenerateAutomaticBoostingExpressions(IFieldNameTranslator p_FieldNameTranslator, AutomaticBoostingState p_AutomaticBoostingState)
    {
      s_Logger.TraceEntering("GenerateAutomaticBoostingExpressions");

      Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);
      Precondition.NotNull(p_AutomaticBoostingState, () => p_AutomaticBoostingState);

      IList<string> rankingFunctions = new List<string>();

      // With an inactive tracker no pipeline runs and an empty list is returned, never null.
      if (m_Tracker.IsActive)
      {
        // Only visit profiles whose name exactly matches a selected profile in the state take
        // part; the name comparison is case-sensitive.
        var pipelineArgs = new AutomaticBoostingPipelineArgs(
          m_Tracker.CurrentVisit.Profiles.Where(profile => p_AutomaticBoostingState.Profiles.Any(prof => prof.Name.Equals(profile.ProfileName) && prof.Selected)),
          m_SitecoreContext.GetCurrentDatabase(),
          p_FieldNameTranslator,
          GetTrackingFieldFromPattern);

        var profilesBoostingValues = new Dictionary<string, ProfileBoostingParameters>();

        // A selected profile whose three values do not all parse is skipped without logging. A
        // duplicate selected name makes Add throw.
        p_AutomaticBoostingState.Profiles.Where(profile => profile.Selected).ToList().ForEach(profile =>
        {
          // Invariant culture with NumberStyles.Any, so "1.5" parses as 1.5 whatever the server
          // culture is, and "1,5" is read with the comma as a thousands separator.
          if (Single.TryParse(profile.BoostingInfluence, NumberStyles.Any, CultureInfo.InvariantCulture, out var boostingInfluence) &&
              Single.TryParse(profile.BoostingWeightRange, NumberStyles.Any, CultureInfo.InvariantCulture, out var boostingWeightRange) &&
              Single.TryParse(profile.DominantKeysBoostingInfluence, NumberStyles.Any, CultureInfo.InvariantCulture, out var dominantKeysBoostingInfluence))
          {
            profilesBoostingValues.Add(profile.Name, new ProfileBoostingParameters
            {
              BoostingInfluence = boostingInfluence,
              BoostingWeightRange = boostingWeightRange,
              DominantKeysBoostingInfluence = dominantKeysBoostingInfluence
            });
          }
        });

        pipelineArgs.ProfilesBoostingParameters = profilesBoostingValues;

        m_PipelineRunnerHandler.RunPipeline(pipelineArgs);

        // The result is whatever list the pipeline left in RankingFunctions.
        rankingFunctions = pipelineArgs.RankingFunctions;
      }

      s_Logger.TraceExiting("GenerateAutomaticBoostingExpressions");

      return rankingFunctions;
    }

    /// <summary>
    /// Retrieves search queries made in the current session.
    /// </summary>
    /// <returns>List of queries.</returns>
    public IEnumerable<string> GetCurrentVisitSearchQueries()
    {
      s_Logger.TraceEntering("GetCurrentVisitSearchQueries");

      var queries = new List<string>();

      // Events are kept in tracker order and filtered to the current visit, so earlier visits'
      // queries are excluded.
      foreach (var pageEvent in m_Tracker.PageEvents.Where(pageEvent => pageEvent.VisitId.Equals(m_Tracker.CurrentVisit.VisitId)))
      {
        if (IsValidPageEvent(pageEvent, queries))
        {
          s_Logger.Debug("Following query has been found: \"{0}\"", pageEvent.Data);
          queries.Add(pageEvent.Data);
        }
      }

      s_Logger.TraceExiting("GetCurrentVisitSearchQueries");

      return queries;
    }

    private ITrackingField GetTrackingFieldFromPattern(string p_PatternId, IDatabaseWrapper p_Database)
    {
      // This assumes the pattern item exists; a missing item is not guarded against here.
      return new TrackingFieldWrapper(p_Database.GetItem(p_PatternId).GetField("Pattern"));
    }

    private bool IsValidPageEvent(IPageEvent p_PageEvent, List<string> p_Queries)
    {
      // Queries are de-duplicated with an exact, case-sensitive match, so "Foo" and "foo" are both
      // kept; empty data is never added.
      return s_SearchEvents.Contains(p_PageEvent.Name, new PageEventNameEqualityComparer()) && !string.IsNullOrEmpty(p_PageEvent.Data) && !p_Queries.Contains(p_PageEvent.Data);
    }
  }

  /// <summary>
  /// Custom comparer to determine if the page events as the same names.
  /// </summary>
  public class PageEventNameEqualityComparer : IEqualityComparer<string>
  {
    /// <summary>
    /// Returns if the 2 strings are equal, without including the strings casing.
    /// </summary>
    /// <param name="p_FirstString">String one.</param>
    /// <param name="p_SecondString">String two.</param>
    /// <returns>True if both names are the same.</returns>
    public bool Equals(string p_FirstString, string p_SecondString)
    {
      return string.Equals(p_FirstString, p_SecondString, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns the lower case string hash code.
    /// </summary>
    /// <param name="p_String">String to be tested.</param>
    /// <returns>Lower case string hash code.</returns>
    public int GetHashCode(string p_String)
    {
      // Hashing the lowercase form keeps GetHashCode consistent with the case-insensitive Equals;
      // null and empty both hash to 0.
      return string.IsNullOrEmpty(p_String) ? default : p_String.ToLowerInvariant().GetHashCode();
    }
  }
}
