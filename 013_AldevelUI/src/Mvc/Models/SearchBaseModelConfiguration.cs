/*
 * Collects the seven dependencies a search base model works with and holds them in properties that
 * only this class can set. The constructor checks every argument with Precondition.NotNull before
 * assigning any of them. SearchBaseModelConfigurationFactory builds instances from concrete
 * helpers, and the long SearchboxModelConfiguration constructor builds one from loose arguments.
 */
using System;
using Aldevel.Framework;
using Aldevel.UI.Analytics;
using Aldevel.UI.Expressions;
using Aldevel.UI.Helpers;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class SearchBaseModelConfiguration
    {
        public BaseModelConfiguration BaseModelConfiguration { get; private set; }

        public ISitecoreHelper SitecoreHelper { get; private set; }

        public IExpressionBuilderFactory ExpressionBuilderFactory { get; private set; }

        /// <summary>
        /// Typed for ISearchBaseModel. SearchboxModelConfiguration converts an ISearchModel writer
        /// with "as" before passing it here, and that yields null when the object does not
        /// implement this interface, so the check on it below applies.
        /// </summary>
        public IJavaScriptWriter<ISearchBaseModel> InitializationOptionsWriter { get; private set; }

        public IUiPropertiesHelper UiPropertiesHelper { get; private set; }

        public ITrackerFacade Tracker { get; private set; }

        public ISearchResultsHelper SearchResultsHelper { get; private set; }

        public SearchBaseModelConfiguration(
            ISearchResultsHelper p_SearchResultsHelper,
            ITrackerFacade p_Tracker,
            IUiPropertiesHelper p_UiPropertiesHelper,
            IJavaScriptWriter<ISearchBaseModel> p_InitializationOptionsWriter,
            IExpressionBuilderFactory p_ExpressionBuilderFactory,
            ISitecoreHelper p_SitecoreHelper,
            BaseModelConfiguration p_BaseModelConfiguration)
        {
            // All checks run before any assignment, so no property is written until every argument
            // has passed.
            Precondition.NotNull(p_SearchResultsHelper, () => p_SearchResultsHelper);
            Precondition.NotNull(p_Tracker, () => p_Tracker);
            Precondition.NotNull(p_UiPropertiesHelper, () => p_UiPropertiesHelper);
            Precondition.NotNull(p_InitializationOptionsWriter, () => p_InitializationOptionsWriter);
            Precondition.NotNull(p_ExpressionBuilderFactory, () => p_ExpressionBuilderFactory);
            Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);
            Precondition.NotNull(p_BaseModelConfiguration, () => p_BaseModelConfiguration);

            SearchResultsHelper = p_SearchResultsHelper;
            Tracker = p_Tracker;
            UiPropertiesHelper = p_UiPropertiesHelper;
            InitializationOptionsWriter = p_InitializationOptionsWriter;
            ExpressionBuilderFactory = p_ExpressionBuilderFactory;
            SitecoreHelper = p_SitecoreHelper;
            BaseModelConfiguration = p_BaseModelConfiguration;
        }
    }
}
