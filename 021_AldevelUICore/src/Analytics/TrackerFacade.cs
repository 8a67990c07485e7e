using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Aldevel.Analytics;
using Aldevel.Analytics.Events;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Analytics;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.AutomaticBoosting;
using Aldevel.SearchProvider.Pipelines;
using Aldevel.UI.Core.State;
using Sitecore.Pipelines;

namespace Aldevel.UI.Core.Analytics
{
    /// <summary>
    /// Provides multiple tracking functionalities in order to inject all available context into Aldevel's queries.
    /// </summary>
    public class TrackerFacade : ITrackerFacade
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerFacade"/> class.
        /// </summary>
        /// <param name="p_Tracker">Sitecore's tracker implementation.</param>
        /// <param name="p_SitecoreContext">Sitecore Broker that manages database type.</param>
        /// <param name="p_PipelineRunnerHandler">The pipeline runner handler.</param>
        /// <exception cref="ArgumentNullException">p_Tracker and/or p_SitecoreContext, and/or p_PipelineRunnerHandler is null.</exception>
        public TrackerFacade(ITracker p_Tracker, ISitecoreContext p_SitecoreContext, IPipelineRunnerHandler p_PipelineRunnerHandler)
        {
            // The constructor rejects null dependencies up front, so every later use of the
            // tracker, context and pipeline runner can assume they are set.
            Precondition.NotNull(p_Tracker, () => () => p_Tracker);
            Precondition.NotNull(p_SitecoreContext, () => () => p_SitecoreContext);
            Precondition.NotNull(p_PipelineRunnerHandler, () => () => p_PipelineRunnerHandler);

            m_Tracker = p_Tracker;
            m_SitecoreContext = p_SitecoreContext;
            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
        }

        /// <inheritdoc />
        public IEnumerable<string> GenerateAutomaticBoostingExpressions(IFieldNameTranslator p_FieldNameTranslator, IEnumerable<ProfileState> p_Profiles)
        {
            s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);
            Precondition.NotNull(p_FieldNameTranslator, () => () => p_FieldNameTranslator);
            Precondition.NotNull(p_Profiles, () => () => p_Profiles);

            IList<string> rankingFunctions = new List<string>();

            // When the tracker is inactive, no pipeline runs and the method returns an empty list
            // instead of null.
            if (m_Tracker.IsActive)
            {
                // Prepare the Automatic Boosting Args to send to Aldevel Pipeline
                AutomaticBoostingPipelineArgs pipelineArgs = new AutomaticBoostingPipelineArgs(
                    m_Tracker.CurrentVisit.Profiles.Where(profile => p_Profiles.Any(prof => prof.Name.Equals(profile.ProfileName) && prof.Selected)),
                    m_SitecoreContext.GetCurrentDatabase(),
                    p_FieldNameTranslator,
                    GetTrackingFieldFromPattern);

                // Only selected profiles whose three boosting values all parse as
                // invariant-culture floats get an entry, so a profile with a blank or malformed
                // value is silently left out rather than failing the request.
                Dictionary<string, ProfileBoostingParameters> profilesBoostingValues = new Dictionary<string, ProfileBoostingParameters>();
                // Duplicate profile names among the selected profiles make Dictionary.Add throw,
                // so names must be unique.
                p_Profiles.Where(profile => profile.Selected).ToList().ForEach(profile =>
                    {
                        float boostingInfluence;
                        float boostingWeightRange;
                        float dominantKeysBoostingInfluence;
                        // Parsing uses the invariant culture, so "1.5" reads as one and a half on
                        // every server culture, while "1,5" under NumberStyles.Any is read with
                        // the comma as a thousands separator and becomes 15.
                        if (float.TryParse(profile.BoostingInfluence, NumberStyles.Any, CultureInfo.InvariantCulture, out boostingInfluence)
                            && float.TryParse(profile.BoostingWeightRange, NumberStyles.Any, CultureInfo.InvariantCulture, out boostingWeightRange)
                            && float.TryParse(profile.DominantKeysBoostingInfluence, NumberStyles.Any, CultureInfo.InvariantCulture, out dominantKeysBoostingInfluence))
                        {
                            // Values are parsed as float and widened to double, so they keep only
                            // float precision; for example "0.1" becomes roughly 0.100000001.
                            profilesBoostingValues.Add(profile.Name, new ProfileBoostingParameters { BoostingInfluence = (double)boostingInfluence, BoostingWeightRange = (double)boostingWeightRange, DominantKeysBoostingInfluence = (double)dominantKeysBoostingInfluence });
                        }
                    });
                // The boosting parameters must be set before the pipeline runs, since the pipeline
                // reads them from the args.
                pipelineArgs.ProfilesBoostingParameters = profilesBoostingValues;

                // Run the pipeline
                m_PipelineRunnerHandler.RunPipeline(pipelineArgs);

                // The result is whatever ranking functions the pipeline left in the args after it
                // ran.
                rankingFunctions = pipelineArgs.RankingFunctions;
            }
            s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
            return rankingFunctions;
        }

        /// <inheritdoc />
        public IEnumerable<string> GetCurrentVisitSearchQueries()
        {
            s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);
            List<string> queries = new List<string>();

            // Retrieve queries performed in current visit
            foreach (IPageEvent pageEvent in m_Tracker.PageEvents.Where(
                pageEvent => pageEvent.VisitId.Equals(m_Tracker.CurrentVisit.VisitId)))
            {
                // Query exists in PageEvent?
                if (IsValidPageEvent(pageEvent, queries))
                {
                    s_Logger.Debug("Following query has been found: \"{0}\"", pageEvent.Data);
                    // Queries keep the order in which their events are listed, with each distinct
                    // query text appearing once.
                    queries.Add(pageEvent.Data);
                }
            }
            s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
            return queries;
        }

        /// <summary>
        /// Gets the Aldevel Analytics tracking field from a pattern ID.
        /// </summary>
        /// <param name="p_PatternId">Pattern ID.</param>
        /// <param name="p_Database">Sitecore database wrapper broker that manages Database type.</param>
        /// <returns>The tracking field.</returns>
        private ITrackingField GetTrackingFieldFromPattern(string p_PatternId, IDatabaseWrapper p_Database)
        {
            // This expects the pattern item to exist in the given database; a missing item is not
            // handled here.
            return new TrackingFieldWrapper(p_Database.GetItem(p_PatternId).GetField("Pattern"));
        }

        /// <summary>
        /// Indicates if the page event concerns a search action.
        /// Query value returned by Sitecore API does not appear to be properly parsed in certain scenarios.
        /// We apply additional check as temporary solution.
        /// </summary>
        /// <param name="p_PageEvent">The event produced on the page by the user (fields constituting a
        /// <see cref="PageEvent"/> can be found here: https://doc.sitecore.net/sitecore_experience_platform/setting_up_and_maintaining/search_and_indexing/aldevel_for_sitecore_user_guide/content_collection_and_sources/sitecore_analytics#Part3).</param>
        /// <param name="p_Queries">Query that has already been detected on page.</param>
        /// <returns>True if the page event corresponds to a search action and if it has not already been detected.</returns>
        private bool IsValidPageEvent(IPageEvent p_PageEvent, List<string> p_Queries)
        {
            // Event names match case-insensitively, while duplicate query text is detected with
            // the list's default case-sensitive comparison, so "Foo" and "foo" are both kept.
            return s_SearchEvents.Contains(p_PageEvent.Name, new PageEventNameEqualityComparer())
                   && !string.IsNullOrEmpty(p_PageEvent.Data)
                   && !p_Queries.Contains(p_PageEvent.Data);
        }

        /// <summary>
        /// The logger is keyed on the declaring type, so log output is attributed to TrackerFacade.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Search event types.
        /// </summary>
        private static readonly IEnumerable<string> s_SearchEvents = new List<string>
        {
            AnalyticsPageEvent.WebSearch.GetSitecorePageEventName(),
            AnalyticsPageEvent.Search.GetSitecorePageEventName(),
            "Search"
        };

        /// <summary>
        /// Tracker that is used for the Facade.
        /// </summary>
        private readonly ITracker m_Tracker;

        /// <summary>
        /// Context of the current Sitecore instance.
        /// </summary>
        private readonly ISitecoreContext m_SitecoreContext;

        /// <summary>
        /// Handler that allow to run any pipeline.
        /// </summary>
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
    }

    /// <summary>
    /// Provide a mean to compare page events names.
    /// </summary>
    public class PageEventNameEqualityComparer : IEqualityComparer<string>
    {
        /// <inheritdoc />
        public bool Equals(string p_FirstString, string p_SecondString)
        {
            // Ordinal ignore-case comparison keeps event-name matching independent of the server
            // culture.
            return string.Equals(p_FirstString, p_SecondString, StringComparison.OrdinalIgnoreCase);
        }

        /// <inheritdoc />
        public int GetHashCode(string p_String)
        {
            // The hash lower-cases with the invariant culture so that strings equal under
            // OrdinalIgnoreCase get the same hash; null and empty both hash to 0.
            return string.IsNullOrEmpty(p_String) ? 0 : p_String.ToLowerInvariant().GetHashCode();
        }
    }
}
