/*
 * Creates the distance facet slider model when the obsolete control loads. After the base load,
 * OnLoad places the rendering, helpers, default label fetcher, license manager and new service
 * instances into a DistanceFacetSliderModelConfiguration, wraps it in a DistanceFacetSliderModel
 * and assigns that to Model.
 */
using System;
using System.Reflection;
using Aldevel.UI.Mvc.Models;
using Aldevel.Framework.Configuration;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.SearchProvider.Licensing;
using Aldevel.Framework.Log;
using Aldevel.Analytics;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Utils;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelDistanceFacetSlider : AldevelComponent<IDistanceFacetSliderModel>
    {
        /// <summary>
        /// A single logger per class, named after the declaring type of the static initializer.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        protected override void OnLoad(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnLoad");
            base.OnLoad(p_Args);
            // Unlike the distance range control, this options writer is created without
            // SitecoreContext.
            var config = new DistanceFacetSliderModelConfiguration(Rendering, FieldHelper, ParametersHelper, LocalizedStringFetcherFactory.GetDefault(),
                                                                   LicenseManagerSingleton.LicenseManager, new AnalyticsModel(), SitecoreContext, new Helpers.RulesHelper(),
                                                                   UrlUtilitiesProvider.GetInstance(), new DistanceFacetSliderModelOptionsWriter(), new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()),
                                                                   new AldevelIndexFetcher(), new FieldsHandlerUtilityFactory());
            Model = new DistanceFacetSliderModel(config);
            s_Logger.TraceExiting("OnLoad");
        }
    }
}
