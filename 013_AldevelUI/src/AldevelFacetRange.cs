/*
 * Creates the facet range model for the obsolete Web Forms control during page load. After the
 * base load, OnLoad builds a FacetRangeModelConfiguration from the rendering, field and parameter
 * helpers, the default label fetcher, the license manager, and new analytics, rules, URL, index
 * and field-handler services. It wraps that configuration in a FacetRangeModel assigned to Model,
 * so validation and rendering read the model built for this request.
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
using Aldevel.Framework.Utils;
using Aldevel.Framework.Databases;


namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelFacetRange : AldevelComponent<IFacetRangeModel>
    {
        /// <summary>
        /// Logger shared by all instances, named after this class through the static initializer's
        /// declaring type.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        protected override void OnLoad(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnLoad");
            // Model is set only after this returns, so an earlier GetConfigurationReport call
            // yields an empty report.
            base.OnLoad(p_Args);
            // Of the dependencies, only the FacetRangeModelOptionsWriter is given SitecoreContext.
            Model = new FacetRangeModel(new FacetRangeModelConfiguration(Rendering, FieldHelper,
                                                                         ParametersHelper, 
                                                                         LocalizedStringFetcherFactory.GetDefault(),
                                                                         LicenseManagerSingleton.LicenseManager,
                                                                         new AnalyticsModel(),
                                                                         SitecoreContext,
                                                                         new Helpers.RulesHelper(),
                                                                         UrlUtilitiesProvider.GetInstance(),
                                                                         new FacetRangeModelOptionsWriter(SitecoreContext),
                                                                         new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()),
                                                                         new AldevelIndexFetcher(),
                                                                         new FieldsHandlerUtilityFactory()));
            s_Logger.TraceExiting("OnLoad");
        }
    }
}
