/*
 * Builds the facet model for the obsolete Web Forms facet control when the page loads. OnLoad runs
 * the base load and then fills a FacetModelConfiguration from the control's rendering, field and
 * parameter helpers, the default label fetcher and the license manager. It adds new analytics,
 * rules, URL, options-writer, index and field-handler instances, and stores the resulting
 * FacetModel in Model. Entry to and exit from the load are traced.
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
    public class AldevelFacet : AldevelComponent<IFacetModel>
    {
        /// <summary>
        /// Logger shared by all instances of this control and named after this class.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        protected override void OnLoad(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnLoad");
            base.OnLoad(p_Args);
            // The options writer takes no arguments here, while the range and distance range
            // facets pass SitecoreContext to theirs.
            Model = new FacetModel(new FacetModelConfiguration(Rendering, FieldHelper, 
                                                               ParametersHelper, 
                                                               LocalizedStringFetcherFactory.GetDefault(),
                                                               LicenseManagerSingleton.LicenseManager,
                                                               new AnalyticsModel(),
                                                               SitecoreContext,
                                                               new Helpers.RulesHelper(),
                                                               UrlUtilitiesProvider.GetInstance(),
                                                               new FacetModelOptionsWriter(),
                                                               new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()),
                                                               new AldevelIndexFetcher(),
                                                               new FieldsHandlerUtilityFactory()));
            s_Logger.TraceExiting("OnLoad");
        }
    }
}
