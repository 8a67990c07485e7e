using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Analytics;
using Aldevel.Analytics.Pipelines;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Mvc.Models.Resolvers
{
    /// <summary>
    ///   Used to build the user context.
    /// </summary>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class UserContextBuilder : IUserContextBuilder
    {
        #region Properties

        /// <summary>
        ///   Gets the error messages of this builder.
        /// </summary>
        public List<string> Errors { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        ///   Initializes a new instance of the <see cref="UserContextBuilder"/> class.
        /// </summary>
        public UserContextBuilder() : this(
            new PipelineRunnerHandler(
                new PipelineRunner()), new JobUtilities())
        {
        }

        #endregion

        #region Internal members

        /// <summary>
        /// Keys written into the user context. Profile entries are keyed by this prefix plus the
        /// profile name.
        /// </summary>
        internal const string COUNTRY_KEY = "country";
        internal const string DEVICE_KEY = "device";
        internal const string IS_ANONYMOUS_KEY = "isAnonymous";
        internal const string PROFILE_PREFIX_KEY = "profile_";
        /// <summary>
        /// Build reports an error once the key count reaches this value, but it still returns every
        /// value.
        /// </summary>
        internal const int MAXIMUM_NUMBER_OF_KEYS = 20;

        #endregion

        #region Instance members

        private IDictionary<string, string> m_Context;
        #endregion

        #region Private members

        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
        private readonly IJobUtilities m_JobUtilities;

        #endregion

        internal UserContextBuilder(IPipelineRunnerHandler p_PipelineRunnerHandler, IJobUtilities p_JobUtilities)
        {
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
            Precondition.NotNull(p_JobUtilities, () => p_JobUtilities);

            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            m_JobUtilities = p_JobUtilities;

            // Each Add throws when the key is already present, so adding the same value twice,
            // such as calling AddDevice twice, raises an exception.
            m_Context = new ConcurrentDictionary<string, string>();
            Errors = new List<string>();
        }

        /// <summary>
        ///   Adds the device information to the user context.
        /// </summary>
        /// <param name="p_CurrentDevice">The device.</param>
        /// <returns>This instance.</returns>
        public IUserContextBuilder AddDevice(string p_CurrentDevice)
        {
            Precondition.NotEmpty(p_CurrentDevice, () => p_CurrentDevice);

            m_Context.Add(DEVICE_KEY, p_CurrentDevice);

            return this;
        }

        /// <summary>
        ///   Tries to adds the country of the current user visit to the user context if the analytics are enabled and active for this user.
        /// </summary>
        /// <param name="p_Tracker">The tracker to use.</param>
        /// <param name="p_IsInPageEditor">The value indicating if the page is in page editor.</param>
        /// <returns>This instance.</returns>
        public IUserContextBuilder TryAddCountry(ITracker p_Tracker, bool p_IsInPageEditor)
        {
            Precondition.NotNull(p_Tracker, () => p_Tracker);
            
            // With tracking inactive, the country is skipped. The error is logged only outside the
            // page editor and when no indexing job is running.
            if (p_Tracker.IsActive)
            {
                try
                {
                    // Failures reading the visit, including a duplicate key, are kept in Errors
                    // and are not rethrown, so the builder chain goes on.
                    m_Context.Add(COUNTRY_KEY, p_Tracker.CurrentVisit.Country);
                }
                catch (Exception exception)
                {
                    Errors.Add(string.Format("Could not get the current visitor country. Validate that the analytics are enabled. {0}", exception));
                }
            }
            else if (ShouldLogTrackingError(p_IsInPageEditor))
            {
                Errors.Add("Tracking should be enabled to use the country in the user context.");
            }

            return this;
        }

        /// <summary>
        /// Tries to adds the visit profiles of the current user visit to the user context if the analytics are enabled and active for this user.
        /// </summary>
        /// <param name="p_Tracker">The tracker to use.</param>
        /// <param name="p_AcceptedProfileNames">The accepted profile names to include in the user context.</param>
        /// <param name="p_IsInPageEditor">The value indicating if the page is in page editor.</param>
        /// <returns>This instance.</returns>
        public IUserContextBuilder TryAddPatternCards(ITracker p_Tracker, string[] p_AcceptedProfileNames, bool p_IsInPageEditor)
        {
            Precondition.NotNull(p_Tracker, () => p_Tracker);
            Precondition.NotNull(p_AcceptedProfileNames, () => p_AcceptedProfileNames);

            // An empty list of accepted names adds nothing and logs no tracking error.
            if (p_AcceptedProfileNames.Any())
            {
                if (p_Tracker.IsActive)
                {
                    try
                    {
                        // Profile names are matched without regard to case. Only profiles that
                        // have a pattern card are kept, and each is stored as profile_<name> =
                        // pattern name.
                        GetCurrentVisitProfilesWithPatternCard(p_Tracker)
                          .Where(pattern => p_AcceptedProfileNames.Any(acceptedProfileName => acceptedProfileName.EqualsIgnoreCase(pattern.ProfileName)))
                          .ForEach(profile => m_Context.Add(PROFILE_PREFIX_KEY + profile.ProfileName, profile.PatternName));
                    }
                    catch (Exception exception)
                    {
                        Errors.Add(string.Format("Could not add the current visit profiles. Validate that the analytics are enabled. {0}", exception));
                    }
                }
                else if (ShouldLogTrackingError(p_IsInPageEditor))
                {
                    Errors.Add("Tracking should be enabled to use the visit profiles in the user context.");
                }
            }

            return this;
        }

        /// <summary>
        ///   Adds whether the user is anonymous.
        /// </summary>
        /// <param name="p_IsAnonymous">Value indicating if the user is anonymous.</param>
        /// <returns>This instance.</returns>
        public IUserContextBuilder AddIsAnonymous(bool p_IsAnonymous)
        {
            // Stored as "true" or "false" in lower case.
            m_Context.Add(IS_ANONYMOUS_KEY, p_IsAnonymous.ToString().ToLowerInvariant());

            return this;
        }

        /// <summary>
        ///   Adds values to the user context.
        /// </summary>
        /// <param name="p_Values">The values to add.</param>
        /// <returns>This instance.</returns>
        public IUserContextBuilder AddValues(IDictionary<string, string> p_Values)
        {
            Precondition.NotNull(p_Values, () => p_Values);

            // Throws on any key that is already present, including keys added earlier by this
            // builder.
            p_Values.ForEach(m_Context.Add);

            return this;
        }

        /// <summary>
        ///   Tries to run the user context pipeline to add more values to the user context.
        /// </summary>
        /// <param name="p_SitecoreContext">The Sitecore context.</param>
        /// <returns>This instance.</returns>
        public IUserContextBuilder TryRunUserContextPipeline(ISitecoreContext p_SitecoreContext)
        {
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

            try
            {
                var userContextPipelineArgs = new UserContextPipelineArgs(p_SitecoreContext, m_Context);
                m_PipelineRunnerHandler.RunPipeline(userContextPipelineArgs);
                // The pipeline may replace the whole context, so its resulting values become the
                // current context.
                m_Context = userContextPipelineArgs.CurrentValues;
            }
            catch (Exception ex)
            {
                Errors.Add(string.Format("There was an error while running the User Context pipeline. {0}", ex));
            }

            return this;
        }
        /// <summary>
        ///   Builds the user context.
        /// </summary>
        /// <returns>The user context.</returns>
        public IDictionary<string, string> Build()
        {
            // Copies into a new dictionary so the caller cannot change the builder's own context.
            IDictionary<string, string> userContext = new Dictionary<string, string>();

            if (m_Context.Keys.Count >= MAXIMUM_NUMBER_OF_KEYS)
            {
                Errors.Add("There are too many values in the User Context.");
            }
            
            m_Context.ForEach(userContext.Add);

            return userContext;
        }

        private IEnumerable<IProfile> GetCurrentVisitProfilesWithPatternCard(ITracker p_Tracker)
        {
            return p_Tracker.CurrentVisit.Profiles.Where(profile => !string.IsNullOrEmpty(profile.PatternName));
        }

        private bool ShouldLogTrackingError(bool p_IsInPageEditor)
        {
            // Tracking errors are suppressed in the page editor and while indexing runs.
            return !p_IsInPageEditor
                && !m_JobUtilities.IsIndexingJobRunning();
        }
    }
}
