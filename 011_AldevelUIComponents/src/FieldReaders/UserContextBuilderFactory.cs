/*
 * Assembles a per-request user context as a string-to-string dictionary. UserContextBuilderFactory
 * holds the pipeline runner and job utilities and passes them to a new UserContextBuilder on each
 * call, so each builder starts with its own empty dictionary. The builder's Add methods write
 * fixed keys (device, anonymity, country, one profile_ key per matched pattern card) or
 * caller-supplied pairs. RunUserContextPipeline lets a pipeline supply the resulting set, and
 * Build returns a copy. Values go in through IDictionary.Add rather than the indexer, so adding a
 * key that is already present fails instead of overwriting.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Analytics;
using Aldevel.Analytics.Pipelines;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer.Exceptions;
using Sitecore.Diagnostics;

namespace Aldevel.UI.Components.FieldReaders
{
    public class UserContextBuilderFactory : IUserContextBuilderFactory
    {
        readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

        readonly IJobUtilities m_JobUtilities;

        public UserContextBuilderFactory(IPipelineRunnerHandler p_PipelineRunnerHandler, IJobUtilities p_JobUtilities)
        {
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
            Precondition.NotNull(p_JobUtilities, () => p_JobUtilities);


            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            m_JobUtilities = p_JobUtilities;
        }

        /// <summary>
        /// Each call returns a fresh builder, so contexts built through separate calls never share
        /// a dictionary.
        /// </summary>
        public IUserContextBuilder CreateUserContextBuilder()
        {
            return new UserContextBuilder(m_PipelineRunnerHandler, m_JobUtilities);
        }
    }

    public class UserContextBuilder : IUserContextBuilder
    {
        /// <summary>
        /// Key names written into the context; PROFILE_PREFIX_KEY is prepended to each matched
        /// profile name, so profile "Persona" becomes key "profile_Persona".
        /// </summary>
        internal const string COUNTRY_KEY = "country";
        internal const string DEVICE_KEY = "device";
        internal const string IS_ANONYMOUS_KEY = "isAnonymous";
        internal const string PROFILE_PREFIX_KEY = "profile_";

        /// <summary>
        /// Not readonly because RunUserContextPipeline replaces it with the pipeline's output;
        /// every later Add and Build then works on that replacement.
        /// </summary>
        IDictionary<string, string> m_Context;

        readonly IJobUtilities m_JobUtilities;

        readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

        public UserContextBuilder(IPipelineRunnerHandler p_PipelineRunnerHandler, IJobUtilities p_JobUtilities)
        {
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
            Precondition.NotNull(p_JobUtilities, () => p_JobUtilities);

            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            m_JobUtilities = p_JobUtilities;

            m_Context = new ConcurrentDictionary<string, string>();
        }

        public IUserContextBuilder AddDevice(string p_CurrentDevice)
        {
            Precondition.NotEmpty(p_CurrentDevice, () => p_CurrentDevice);

            // Calling AddDevice twice on one builder throws on the second call because the key
            // already exists.
            m_Context.Add(DEVICE_KEY, p_CurrentDevice);
            return this;
        }

        public IUserContextBuilder AddIsAnonymous(bool p_IsAnonymous)
        {
            // bool.ToString gives "True" or "False"; lower-casing stores "true" or "false".
            m_Context.Add(IS_ANONYMOUS_KEY, p_IsAnonymous.ToString().ToLowerInvariant());
            return this;
        }

        public IUserContextBuilder AddValues(IDictionary<string, string> p_Values)
        {
            Precondition.NotNull(p_Values, () => p_Values);

            // Each pair goes through Add, so a key that clashes with one already in the context,
            // such as "device", throws.
            p_Values.ForEach(m_Context.Add);
            return this;
        }

        public IDictionary<string, string> Build()
        {
            // Copies into a new Dictionary, so later calls on the builder do not alter a
            // dictionary already returned, and changes the caller makes to it do not reach the
            // builder.
            IDictionary<string, string> contextCopy = new Dictionary<string, string>();
            m_Context.ForEach(contextCopy.Add);

            return contextCopy;
        }

        public IUserContextBuilder AddCountry(ITracker p_Tracker, bool p_IsInPageEditor)
        {
            Precondition.NotNull(p_Tracker, () => p_Tracker);

            // With an inactive tracker, whether this throws depends on ShouldLogTrackingError; in
            // the page editor or during an indexing job the country is left out and the builder is
            // returned unchanged.
            if (p_Tracker.IsActive)
            {
                try
                {
                    // Any failure here, including a null CurrentVisit or a duplicate country key,
                    // is rethrown as TrackingNotEnabledException with the original as the inner
                    // exception.
                    m_Context.Add(COUNTRY_KEY, p_Tracker.CurrentVisit.Country);
                }
                catch (Exception e)
                {
                    throw new TrackingNotEnabledException("Could not get the current visitor country. Validate that the analytics are enabled.", e);
                }
            }
            else if (ShouldLogTrackingError(p_IsInPageEditor))
            {
                throw new TrackingNotEnabledException("Tracking should be enabled to use the country in the user context.");
            }

            return this;
        }

        public IUserContextBuilder AddPatternCards(ITracker p_Tracker, string[] p_AcceptedProfileNames, bool p_IsInPageEditor)
        {
            Precondition.NotNull(p_Tracker, () => p_Tracker);
            Precondition.NotNull(p_AcceptedProfileNames, () => p_AcceptedProfileNames);

            // An empty accepted-names list skips everything, even when the tracker is inactive, so
            // nothing can throw in that case.
            if (p_AcceptedProfileNames.Any())
            {
                if (p_Tracker.IsActive)
                {
                    try
                    {
                        // Keeps visit profiles that have a pattern card and whose name matches an
                        // accepted name ignoring case; for example, accepted "persona" and profile
                        // "Persona" with pattern "Shopper" adds profile_Persona = Shopper.
                        GetCurrentVisitProfilesWithPatternCard(p_Tracker)
                            .Where(pattern => p_AcceptedProfileNames.Any(acceptedProfileName => acceptedProfileName.EqualsIgnoreCase(pattern.ProfileName)))
                            .ForEach(profile => m_Context.Add(PROFILE_PREFIX_KEY + profile.ProfileName, profile.PatternName));
                    }
                    catch (Exception e)
                    {
                        throw new TrackingNotEnabledException("Could not add the current visit profiles. Validate that the analytics are enabled. {0}", e);
                    }
                }
                else
                {
                    if (ShouldLogTrackingError(p_IsInPageEditor))
                    {
                        throw new TrackingNotEnabledException("Tracking should be enabled to use the visit profiles in the user context.");
                    }
                }
            }
            return this;
        }

        public IUserContextBuilder RunUserContextPipeline(ISitecoreContext p_SitecoreContext)
        {
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

            try
            {
                // After the run, m_Context is whatever CurrentValues holds, so Build returns the
                // pipeline's result rather than the dictionary that was passed in.
                var pipelineArgs = new UserContextPipelineArgs(p_SitecoreContext, m_Context);
                m_PipelineRunnerHandler.RunPipeline(pipelineArgs);
                m_Context = pipelineArgs.CurrentValues;
            }
            catch (Exception e)
            {
                // Any failure, including one while building the args, is wrapped in
                // AldevelSearchProviderException with the original as the inner exception.
                throw new AldevelSearchProviderException("There was an error while running the User Context pipeline. {0}", e);
            }
            return this;
        }

        private IEnumerable<IProfile> GetCurrentVisitProfilesWithPatternCard(ITracker p_Tracker)
        {
            // Profiles with a null or empty PatternName are dropped; the caller enumerates this
            // inside its try block, so failures there are wrapped too.
            return p_Tracker.CurrentVisit.Profiles.Where(profile => !string.IsNullOrEmpty(profile.PatternName));
        }

        /// <summary>
        /// True only outside the page editor when no indexing job is running; for example, not
        /// editing with no job gives true, so the callers throw.
        /// </summary>
        private bool ShouldLogTrackingError(bool p_IsInPageEditor)
        {
            return !p_IsInPageEditor && !m_JobUtilities.IsIndexingJobRunning();
        }
    }
}
