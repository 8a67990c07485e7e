/*
 * Turns a user-context configuration into the key-value pairs sent as the user context. A new
 * builder is taken from the factory on each call, and each enabled option is added in a fixed
 * order: anonymity, country, pattern cards, device, custom values, then the context pipeline. Each
 * step has its own try/catch, so a failing option is logged as a warning on the serialization
 * context's logger and the remaining steps still run. The result is returned even when it exceeds
 * the key-count threshold.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Aldevel.Analytics;
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.FieldReaders;
using Aldevel.UI.Components.ModelProperties.Resources;
using Aldevel.UI.Components.Validation;
using Aldevel.UI.Core.State;

using Aldevel.Framework.Utils;

namespace Aldevel.UI.Components.Helpers
{
    public class UserContextGenerator : IUserContextGenerator
    {
        /// <summary>
        /// Only a warning threshold; a larger context is still returned whole.
        /// </summary>
        private const int WARN_AT_NUMBER_OF_KEYS = 20;

        private readonly IUserContextBuilderFactory m_UserContextBuilderFactory;
        private readonly ITracker m_Tracker;
        private readonly ISitecoreContext m_SitecoreContext;

        public UserContextGenerator(IUserContextBuilderFactory p_UserContextBuilderFactory, ITracker p_Tracker, ISitecoreContext p_SitecoreContext)
        {
            Precondition.NotNull(p_UserContextBuilderFactory, () => p_UserContextBuilderFactory);
            Precondition.NotNull(p_Tracker, () => p_Tracker);
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

            m_UserContextBuilderFactory = p_UserContextBuilderFactory;
            m_Tracker = p_Tracker;
            m_SitecoreContext = p_SitecoreContext;
        }

        public IDictionary<string, string> GenerateUserContext(IUserContextConfigurationProperties p_UserContextConfiguration, ISerializationContext p_SerializationContext)
        {
            IUserContextBuilder contextBuilder = m_UserContextBuilderFactory.CreateUserContextBuilder();
            // Read once and passed to the country and pattern-card steps, so that in the page
            // editor an inactive tracker leaves those keys out instead of throwing.
            bool isInPageEditor = m_SitecoreContext.IsEditingInPageEditor();

            if (p_UserContextConfiguration.UseIsAnonymous)
            {
                try
                {
                    // Anonymity is the negation of authentication, so a signed-in user gives
                    // "false".
                    contextBuilder.AddIsAnonymous(!m_SitecoreContext.IsCurrentUserAuthenticated());
                }
                catch (Exception e)
                {
                    p_SerializationContext.Logger.Warn("Could not add the anonymity to the user context.", e);
                }
            }

            if (p_UserContextConfiguration.UseCountry)
            {
                try
                {
                    contextBuilder.AddCountry(m_Tracker, isInPageEditor);
                }
                catch (Exception e)
                {
                    p_SerializationContext.Logger.Warn("Could not add the country to the user context.", e);
                }
            }

            if (p_UserContextConfiguration.ProfilesState != null)
            {
                try
                {
                    // Only selected profiles count; with none selected the array is empty and
                    // AddPatternCards adds nothing.
                    string[] profileNames = p_UserContextConfiguration.ProfilesState.Profiles
                                                                                     .Where(profile => profile.Selected)
                                                                                     .Select(profile => profile.Name)
                                                                                     .ToArray();
                    contextBuilder.AddPatternCards(m_Tracker, profileNames, isInPageEditor);
                }
                catch (Exception e)
                {
                    p_SerializationContext.Logger.Warn("Could not add the pattern cards to the user context.", e);
                }
            }

            if (p_UserContextConfiguration.UseDevice)
            {
                try
                {
                    contextBuilder.AddDevice(m_SitecoreContext.GetCurrentDeviceName());
                }
                catch (Exception e)
                {
                    p_SerializationContext.Logger.Warn("Could not add the device to the user context.", e);
                }
            }

            if (p_UserContextConfiguration.CustomContext != null)
            {
                try
                {
                    // Custom pairs come after the built-in keys, so a custom key such as "country"
                    // that is already present makes AddValues throw, which is logged here.
                    contextBuilder.AddValues(p_UserContextConfiguration.CustomContext);
                }
                catch (Exception e)
                {
                    p_SerializationContext.Logger.Warn("Could not add the custom context to the user context.", e);
                }
            }

            if (p_UserContextConfiguration.EnableContextPipeline)
            {
                try
                {
                    // Runs last so the pipeline receives every key added above.
                    contextBuilder.RunUserContextPipeline(m_SitecoreContext);
                }
                catch (Exception e)
                {
                    p_SerializationContext.Logger.Warn("Could not run the user context pipeline.", e);
                }
            }

            // Build returns a copy, so the returned dictionary is separate from the builder's own.
            IDictionary<string, string> contextKeyValuePairs = contextBuilder.Build();

            // Strictly greater: 20 keys pass quietly, while 21 log the warning.
            if (contextKeyValuePairs.Keys.Count > WARN_AT_NUMBER_OF_KEYS)
            {
                p_SerializationContext.Logger.Warn("There are too many keys in the user context. Consider disabling some options or removing unused keys.");
            }

            return contextKeyValuePairs;
        }
    }
}
