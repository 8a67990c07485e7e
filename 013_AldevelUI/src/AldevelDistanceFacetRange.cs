/*
 * Builds the distance facet range model for the obsolete Web Forms control when the page loads.
 * OnLoad first runs the base load. It then gathers the control's rendering, field and parameter
 * helpers, the default label fetcher, the license manager and new analytics, rules, URL, index and
 * field-handler services into a DistanceFacetRangeModelConfiguration. The resulting model is
 * stored in the inherited Model property, where GetConfigurationReport and the rendering can read
 * it.
 */
using System;
using System.Reflection;
using Aldevel.UI.Mvc.Models;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Configuration;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.SearchProvider.Licensing;
using Aldevel.Framework.Log;
using Aldevel.Framework.Databases;
using Aldevel.Analytics;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelDistanceFacetRange : AldevelComponent<IDistanceFacetRangeModel>
    {
        /// <summary>
        /// Built once per type; inside a static field initializer, GetCurrentMethod's declaring
        /// type is this class, so the logger takes this class's name.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        protected override void OnLoad(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnLoad");
            // Model is assigned only after base.OnLoad returns, so a configuration report
            // requested before this point is empty.
            base.OnLoad(p_Args);
            // Among these arguments, only the options writer is handed SitecoreContext. Labels
            // come from the default factory, not from the Labels property.
            Model = new DistanceFacetRangeModel(new DistanceFacetRangeModelConfiguration(Rendering, FieldHelper, 
                                                                                         ParametersHelper, 
                                                                                         LocalizedStringFetcherFactory.GetDefault(),
                                                                                         LicenseManagerSingleton.LicenseManager,
                                                                                         new AnalyticsModel(),
                                                                                         SitecoreContext,
                                                                                         new Helpers.RulesHelper(),
                                                                                         UrlUtilitiesProvider.GetInstance(),
                                                                                         new DistanceFacetRangeModelOptionsWriter(SitecoreContext),
                                                                                         new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()),
                                                                                         new AldevelIndexFetcher(),
                                                                                         new FieldsHandlerUtilityFactory()));
            s_Logger.TraceExiting("OnLoad");
        }
    }
}
