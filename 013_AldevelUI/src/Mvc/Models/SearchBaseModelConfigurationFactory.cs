/*
 * Builds a SearchBaseModelConfiguration from an existing BaseModelConfiguration and a Sitecore
 * helper, creating the remaining dependencies from concrete types. The base configuration's
 * SitecoreContext and FieldHelper are passed into several of the new helpers, so they all work
 * against the same context. Each call creates fresh helper instances, and nothing is cached
 * between calls.
 */
using System;
using Aldevel.Analytics;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.UI.Analytics;
using Aldevel.UI.Expressions;
using Aldevel.UI.Helpers;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class SearchBaseModelConfigurationFactory
    {
        public SearchBaseModelConfiguration CreateBaseModelConfiguration(BaseModelConfiguration p_BaseModelConfiguration, ISitecoreHelper p_SitecoreHelper)
        {
            Precondition.NotNull(p_BaseModelConfiguration, () => p_BaseModelConfiguration);
            Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);

            // The tracker facade combines the tracker from TrackerProvider, the base
            // configuration's context and a new pipeline runner. It is built first so it can be
            // handed to the constructor below.
            ITrackerFacade l_Tracker = new TrackerFacade(
                TrackerProvider.GetTracker(),
                p_BaseModelConfiguration.SitecoreContext,
                new PipelineRunnerHandler(new PipelineRunner()));

            // Arguments follow the constructor's order. SearchboxBaseModelOptionsWriter is the
            // options writer, so the serialized options gain the redirection and omnibox fields
            // whenever the model is an ISearchboxModel.
            return new SearchBaseModelConfiguration(
                new SearchResultsHelper(
                    p_BaseModelConfiguration.FieldHelper,
                    p_BaseModelConfiguration.SitecoreContext,
                    p_SitecoreHelper,
                    p_BaseModelConfiguration.Rendering),
                l_Tracker,
                new UiPropertiesHelper(
                    p_BaseModelConfiguration.SitecoreContext,
                    new FileUtilWrapper(),
                    new DirectoryWrapper()),
                new SearchboxBaseModelOptionsWriter(
                    p_BaseModelConfiguration.FieldHelper,
                    p_BaseModelConfiguration.SitecoreContext),
                new ExpressionBuilderFactory(),
                p_SitecoreHelper,
                p_BaseModelConfiguration);
        }
    }
}
