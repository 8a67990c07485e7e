/*
 * Configuration for the distance resources model. It adds a tracker provider wrapper to the base
 * model configuration. DistanceResourcesModel calls Tracker.GetTracker() in its constructor and
 * uses that tracker to find the user position and to validate the Sitecore geolocation provider.
 */
using System;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Analytics;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Items;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Helpers;
using ContentSearch = Aldevel.SearchProvider.ContentSearch;

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class DistanceRessourceModelConfiguration : BaseModelConfiguration
    {
        public ITrackerProviderWrapper Tracker
        {
            get;
            private set;
        }

        /// <summary>
        /// Every argument except p_TrackerProvider is passed straight to the base configuration. No
        /// URL utilities or options writer is involved, unlike the facet configurations.
        /// </summary>
        public DistanceRessourceModelConfiguration(IRendering p_Rendering,
                                                IFieldHelper           p_FieldHelper,
                                                IParametersHelper      p_ParametersHelper,
                                                ILocalizedStringFetcher p_LocalizedStringFetcher, 
                                                ILicenseManager        p_LicenseManager,
                                                IAnalyticsModel        p_AnalyticsModel,
                                                ISitecoreContext       p_SitecoreContext,
                                                IRulesHelper           p_RulesHelper,
                                                IAldevelIndexConfigurationFactory p_ConfigurationFactory,
                                                ContentSearch.IAldevelIndexFetcher p_AldevelIndexFetcher,
                                                ITrackerProviderWrapper p_TrackerProvider,
                                                IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory)
            : base(p_Rendering, p_FieldHelper, p_ParametersHelper, p_LocalizedStringFetcher, p_LicenseManager, p_AnalyticsModel, p_SitecoreContext, p_RulesHelper, p_ConfigurationFactory, p_AldevelIndexFetcher, p_FieldsHandlerUtilityFactory)
        {
            // A null provider fails here rather than later, when DistanceResourcesModel calls
            // GetTracker on it.
            Precondition.NotNull(p_TrackerProvider, () => p_TrackerProvider);

            Tracker = p_TrackerProvider;
        }

    }
}
