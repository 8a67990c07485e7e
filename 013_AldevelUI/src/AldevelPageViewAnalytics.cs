/*
 * Creates the page view analytics model for the obsolete Web Forms control during page load. After
 * the base load, OnLoad builds a plain BaseModelConfiguration from the rendering, field and
 * parameter helpers, the default label fetcher, the license manager and new analytics, rules,
 * index and field-handler services. It passes this configuration, with a string-to-string
 * DictionaryJavascriptWriter, to the PageViewAnalyticsModel stored in Model.
 */
using System;
using System.Reflection;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Mvc.Models;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelPageViewAnalytics : AldevelComponent<IPageViewAnalyticsModel>
    {
        /// <summary>
        /// One shared logger per class, named after this class.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        protected override void OnLoad(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnLoad");
            base.OnLoad(p_Args);
            // Builds the base configuration inline rather than through GetBaseModelConfiguration.
            // As a result, it uses the default factory's label fetcher and the license manager
            // singleton instead of the inherited LicenseManager property.
            Model = new PageViewAnalyticsModel(new BaseModelConfiguration(Rendering, FieldHelper, ParametersHelper, LocalizedStringFetcherFactory.GetDefault(),
                                                                          LicenseManagerSingleton.LicenseManager,
                                                                          new AnalyticsModel(),
                                                                          SitecoreContext,
                                                                          new Helpers.RulesHelper(), 
                                                                          new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()),
                                                                          new AldevelIndexFetcher(), 
                                                                          new FieldsHandlerUtilityFactory()), 
                                                new DictionaryJavascriptWriter<string, string>());
            s_Logger.TraceExiting("OnLoad");
        }
    }
}
